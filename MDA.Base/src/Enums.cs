using System;

namespace Welroren.MDA.Base
{
	public enum BoolWithDefault
	{
		False,
		True,
		Default,
		NONE = Default
	}

	/// <summary>
	/// 缓存策略
	/// </summary>
	public enum CachePolicy
	{
		/// <summary>
		/// 不缓存
		/// </summary>
		NonCache,
		/// <summary>
		/// 缓存到期限
		/// </summary>
		ExpirePeriod
	}

	/// <summary>
	/// ajax 操作类型
	/// </summary>
	public enum AJAXTypeCode
	{
		/// <summary>
		/// 无
		/// </summary>
		No = 0,
		/// <summary>
		/// 是否延迟加载
		/// </summary>
		Delay = 1,
		/// <summary>
		/// 是否异步执行
		/// </summary>
		Asychronize = 2,
		/// <summary>
		/// 是否安排子线程
		/// </summary>
		ArrangeTask = 4,
		None = No,
		Sync = No,
		NoAJAX = No,
		CLIENT = No,
		SyncAJAX = Delay,
		WholeRecordForm = Delay,
		Wait = Asychronize,
		Response = Asychronize
	}

	[Obsolete("delete it,lisi")]
	public enum AggregateType
	{
		/// <summary>
		/// 无聚合公式
		/// </summary>
		No = 0,
		/// <summary>
		/// 计数，空表达式对 DISTINCT 无效
		/// </summary>
		CountStar = 1,
		/// <summary>
		/// 求基数
		/// </summary>
		Count = 2,
		/// <summary>
		/// 求和
		/// </summary>
		Sum = 3,
		/// <summary>
		/// 求最大值
		/// </summary>
		Max = 4,
		/// <summary>
		/// 求最小值
		/// </summary>
		Min = 5,
		/// <summary>
		/// 求平均值
		/// </summary>
		Avg = 6,
		/// <summary>
		/// distinct 计数
		/// </summary>
		CountDistinct = 12,

		SumDistinct = 13,
	}

	public enum AppEnvState
	{
		Stopped,
		Starting,
		Running,
		Stopping,
		None = Stopped,
		Stop = Stopped,
		Run = Running,
		Start = Running
	}

	public enum Base_ActiveState
	{
		Inactive = 0,
		Active = 10,
	}


	public enum Base_IsActive
	{
		/// <summary>
		/// 不生效
		/// </summary>
		UnActive = 0,
		/// <summary>
		/// 生效
		/// </summary>
		Active = 1
	}


	/// <summary>
	/// 文件的访问地址码
	/// </summary>
	[Flags]
	public enum AssemblyLocationCode
	{
		/// <summary>
		/// GAC中
		/// </summary>
		GAC = 1,
		/// <summary>
		/// 额外定义的路径中
		/// </summary>
		ExtendPath = 2,
		/// <summary>
		/// 客户端路径中
		/// </summary>
		ClientPath = 4,
		/// <summary>
		/// 服务端路径中
		/// </summary>
		ServerPath = 8,
		/// <summary>
		/// 动态程序集
		/// </summary>
		DynamicPath = 16,
	}


}
