using Welroren.MDA.Base;
using Welroren.MDA.Expressions;
using Welroren.MDA.Report;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Codes
{
	public class F__14700 : BaseSocketFactory
	{
		public override object Create(Welroren.MDA.Base.ISocketDefine host)
		{
			return new GridEx__Control();
		}
	}
	public class F__14702 : BaseSocketFactory
	{
		public override object Create(Welroren.MDA.Base.ISocketDefine host)
		{
			return new Tree__Control();
		}
	}

	public class SocketProvider : BaseSocketProvider
	{
		public SocketProvider()
		{
			Register(100, 27964, null);
			//27995 报表表格套打 系统
			Register(342, 27995, null);
			//28000 DataFieldRBChk 数据字典选项
			Register(901, 28000, null);
			//28001 DataRoleError 数据角色错误提示
			Register(10056, 28001, null);
			//28014 数据角色指派对话框
			Register(180175, 28014, null);
			//28002 SQLExp 个性表达式
			Register(10057, 28002, null);
			//27962 窗体设计指标
			Register(17, 27962, typeof(F__17));
			//27987 数据源管理
			Register(300, 27987, null);
			//27980 指派窗体指标
			Register(260, 27980, null);
			//27979 个性表达式
			Register(254, 27979, null);
			//28004 内存表条件检查
			Register(10066, 28004, null);
			//28015 定时组件维护
			Register(180832, 28015, typeof(F__180832));
			//27970 列表窗体
			Register(220, 27970, null);
			//27973 树形列表窗体
			Register(227, 27973, null);
			//27972 明细编辑窗体
			Register(226, 27972, null);
			//27984 报表设计指标
			Register(273, 27984, typeof(F__273));
			//27971 交叉表窗体
			Register(222, 27971, null);
			//28016 树表窗体格式
			Register(182890, 28016, null);
			//27999 模块在线用户
			Register(702, 27999, null);
			//28022 网络配置
			Register(300096, 28022, null);
			//28023 关键字词典
			Register(336868, 28023, null);
			//28017 报表目录
			Register(208348, 28017, null);
			//28005 报表图表窗体
			Register(10074, 28005, typeof(F__10074));
			//27978 窗体设计
			Register(250, 27978, typeof(F__250));
			//27997 主窗体
			Register(601, 27997, null);
			//28021 数据格式化
			Register(283440, 28021, null);
			//27975 指派年月窗体
			Register(236, 27975, null);
			//27981 明细交叉表挂接
			Register(262, 27981, null);
			//28006 贴息资金银行月度汇总接口分析报表格式
			Register(10079, 28006, null);
			//28008 贷款月用款计划分析表格式
			Register(10083, 28008, null);
			//28003 报表目录状态维护
			Register(10062, 28003, null);
			//28024 资料管理窗体
			Register(4000045, 28024, null);
			//27968 实体查看窗体
			Register(202, 27968, null);
			//27967 单个实体报表
			Register(200, 27967, null);
			//28007 贷款利率计算表格式
			Register(10082, 28007, null);
			//28013 列显示Chk属性
			Register(175380, 28013, typeof(F__175380));
			//27976 字符串窗体
			Register(238, 27976, null);
			//27977 实体另存窗体
			Register(240, 27977, null);
			//27990 指派文件窗体
			Register(316, 27990, null);
			//27993 补贴资金报表格式
			Register(340, 27993, typeof(F__340));
			//27991 报表树形列表窗体
			Register(335, 27991, typeof(F__335));
			//27992 报表明细编辑窗体
			Register(337, 27992, typeof(F__337));
			//27974 指派日期窗体
			Register(230, 27974, null);
			//27989 报表格式
			Register(302, 27989, null);
			//27988 报表表样
			Register(301, 27988, null);
			//28020 模板格式化
			Register(280765, 28020, null);
			//28009 贴息资金银行月度汇总接口分析报表格式1
			Register(10090, 28009, typeof(F__10090));
			//27985 报表交叉表
			Register(281, 27985, null);
			//27994 报表明细交叉表
			Register(341, 27994, null);
			//27998 模块管理
			Register(701, 27998, null);
			//28012 根据日期列显示单元格
			Register(167897, 28012, null);
			//27965 数据字典编辑窗体
			Register(103, 27965, null);
			//28010 GRIDEX CONTROL
			Register(10099, 28010, null);
			//27986 文档模版
			Register(283, 27986, typeof(F__283));
			//27969 分录窗体
			Register(214, 27969, null);
			//27963 业务规则
			Register(18, 27963, null);
			//27982 报表引用费用窗体
			Register(263, 27982, null);
			//27983 报表引用指标窗体
			Register(266, 27983, null);
			//28019 数字格式化
			Register(278519, 28019, null);
			//28018 理解报销金额上限
			Register(273701, 28018, null);
			//27966 规则设置
			Register(105, 27966, null);
			//27996 自定义窗体表格视图
			Register(344, 27996, typeof(F__344));
			//28011 TREE CONTROL
			Register(10108, 28011, typeof(F__10108));
			//29439 ENTITY导航远程代码业务规则
			Register(61, 29439, typeof(F__61));
			//29454 监控中心刷新速度
			Register(319472, 29454, null);
			//29452 监控中心筛选条件
			Register(317256, 29452, null);
			//29444 实体重复导入
			Register(316328, 29444, null);
			//29456 实体导航条件
			Register(336534, 29456, typeof(F__336534));
			//29453 最后访问时间
			Register(318006, 29453, null);
			//29449 发起人所在机构
			Register(317012, 29449, null);
			//29445 字段映射
			Register(316329, 29445, null);
			//29442 选择字段
			Register(310912, 29442, null);
			//29446 字段顺序
			Register(316453, 29446, null);
			//29441 插入格式
			Register(310729, 29441, typeof(F__310729));
			//29443 允许插入
			Register(311360, 29443, null);
			//29447 不允许删除
			Register(316460, 29447, null);
			//29448 不允许修改
			Register(316467, 29448, null);
			//29450 导入后状态
			Register(317205, 29450, null);
			//29451 导入报告
			Register(317236, 29451, null);
			//29455 监控中心导航条件
			Register(319507, 29455, typeof(F__319507));
			//29743 ENTITY数据担保表达式
			Register(115, 29743, null);
			//29741 ENTITY数据校验表达式
			Register(112, 29741, null);
			//29740 ENTITY显示校验结果
			Register(111, 29740, null);
			//29742 ENTITY动态校验表达式
			Register(113, 29742, null);
			//29425 插入段
			Register(49, 29425, typeof(F__49));
			//29427 声明变量
			Register(51, 29427, typeof(F__51));
			//29436 报表名称
			Register(313306, 29436, typeof(F__313306));
			//62006 数据对象实体维护
			Register(82, 62006, typeof(F__82));
			//29426 插入位置
			Register(50, 29426, null);
			//29428 当SQLMAIN//WFENGINE模块使用
			Register(52, 29428, typeof(F__52));
			//29435 仅在服务器运行
			Register(83, 29435, null);
			//29432 段状态
			Register(57, 29432, null);
			//29430 配置延时与标识
			Register(54, 29430, null);
			//29429 排队调用
			Register(53, 29429, null);
			//29437 是否采用时分秒调用
			Register(337075, 29437, null);
			//29438 批量调用
			Register(337571, 29438, typeof(F__337571));
			//29433 允许查删改
			Register(58, 29433, typeof(F__58));
			//29431 定时轮询
			Register(55, 29431, typeof(F__55));
			//26124 LIST EVENT
			Register(16, 26124, typeof(F__16));
			//26133 BOUND AFTER DELETE
			Register(298953, 26133, null);
			//26140 BOUND BEFORE REQUERY
			Register(302139, 26140, null);
			//26132 BOUND AFTER ADD NEW
			Register(298952, 26132, null);
			//26141 BOUND AFTER REQUERY
			Register(330782, 26141, null);
			//26128 MAIN AFTER QUERY
			Register(298948, 26128, null);
			//26135 BOUND AFTER OPEN
			Register(298956, 26135, null);
			//26138 BOUND AFTER DATAUPDATED
			Register(299305, 26138, null);
			//26127 MAIN BEFORE EDIT
			Register(298947, 26127, null);
			//26126 GRID BEFORE CHECK CELL VALUE
			Register(298946, 26126, null);
			//26137 BOUND BEFORE DATAUPDATE
			Register(299159, 26137, null);
			//26125 GRID WANT COMBO SOURCE WITH KEY
			Register(298945, 26125, null);
			//26134 BOUND BEFORE OPEN
			Register(298955, 26134, null);
			//26131 BOUND BEFORE DELETE
			Register(298951, 26131, null);
			//26130 BOUND AFTER POST
			Register(298950, 26130, null);
			//26129 BOUND BEFORE POST
			Register(298949, 26129, null);
			//26136 BOUND POSITION CHANGED
			Register(298957, 26136, null);
			//26139 BOUND AFTER SAVE
			Register(299527, 26139, null);
			//29841 GRID ACCEPTED KEYS
			Register(46, 29841, null);
			//29840 GRID KEY DOWN
			Register(45, 29840, null);
			//29842 GRID KEY UP
			Register(47, 29842, null);
			//29903 SELECTOR AFTER PARAM LOADED
			Register(2002909, 29903, null);
			//29867 DETAIL GRID INIT DEFAULT VALUE
			Register(102093, 29867, null);
			//29845 BEFORE SHOW
			Register(14647, 29845, null);
			//29846 AFTER SHOW
			Register(14649, 29846, null);
			//29869 DETAIL GRID MASTER CHANGED
			Register(114383, 29869, null);
			//29847 BEFORE CLOSE
			Register(14653, 29847, null);
			//29848 AFTER CLOSE
			Register(14655, 29848, null);
			//29894 BOUND AFTER PART DATA UPDATED
			Register(337833, 29894, null);
			//29843 BEFORE QUERY
			Register(65, 29843, null);
			//29902 SELECTOR PARAM LOADED EVENT
			Register(1000900, 29902, null);
			//29849 ROW CREATED
			Register(14657, 29849, null);
			//29868 DETAIL GRID ROW CREATED
			Register(114097, 29868, null);
			//29851 TREE ROW SELECT
			Register(14660, 29851, null);
			//29898 FORM AFTER REFRESH
			Register(1000878, 29898, null);
			//29895 BOUND AFTER SAVE PART DATA
			Register(348620, 29895, null);
			//29850 TREE LOADED
			Register(14658, 29850, null);
			//29871 DETAIL GRID AFTER PART DATA UPDATED
			Register(282852, 29871, null);
			//29852 BEFORE SAVE
			Register(14666, 29852, null);
			//29853 AFTER SAVE
			Register(14667, 29853, null);
			//29873 DETAIL GRID AFTER SAVE PART DATA
			Register(284030, 29873, null);
			//29865 GRIDEX INSTALL CONTROLS
			Register(14701, 29865, typeof(F__14701));
			//29854 BEFORE AUTO MODIFY
			Register(14670, 29854, null);
			//29855 AFTER AUTO MODIFY
			Register(14672, 29855, null);
			//29844 AFTER QUERY
			Register(66, 29844, null);
			//29856 BEFORE CHANGE STATUS
			Register(14676, 29856, null);
			//29857 AFTER CHANGE STATUS
			Register(14678, 29857, null);
			//29859 AFTER CHECK STATUS
			Register(14680, 29859, null);
			//29858 BEFORE CHECK STATUS
			Register(14679, 29858, null);
			//29899 SELECTOR BEFORE FINISH SET PARAM
			Register(1000881, 29899, null);
			//29896 BOUND BEFORE SAVE PART DATA
			Register(351605, 29896, null);
			//29860 BEFORE SET CAPTION
			Register(14682, 29860, null);
			//29861 BEFORE REVOKE
			Register(14690, 29861, null);
			//29862 AFTER REVOKE
			Register(14691, 29862, null);
			//29872 DETAIL GRID BEFORE PART DATA UPDATED
			Register(283508, 29872, null);
			//29864 GRIDEX GET ADDITIONAL SQL FILTERS
			Register(14700, 29864, typeof(F__14700));
			//29863 OPERATE BUTTONS CACHE READED
			Register(14694, 29863, null);
			//29897 SELECTOR BEFORE FILTER PARAM
			Register(1000471, 29897, null);
			//29866 TREEEX GET ADDITIONAL SQL FILTERS
			Register(14702, 29866, typeof(F__14702));
			//29875 DETAIL GRID BEFORE INKEYDOWN
			Register(310337, 29875, null);
			//29878 DETAIL GRID AFTER DELHEADER
			Register(310340, 29878, null);
			//29874 DETAIL GRID INIT LAYOUT
			Register(310336, 29874, null);
			//29880 DETAIL GRID WHEN REVOKED
			Register(310344, 29880, null);
			//29882 DETAIL GRID BEFORE CHECK COLUMN
			Register(310418, 29882, null);
			//29884 DETAIL GRID BEFORE CONTEXT POPUP
			Register(310420, 29884, null);
			//29886 DETAIL GRID BEFORE FLUSH
			Register(310422, 29886, null);
			//29901 DETAIL GRID GET ADDITIONAL SQL FILTERS
			Register(1000883, 29901, null);
			//29888 DETAIL GRID BEFORE SET ROW STYLE
			Register(310424, 29888, null);
			//29890 DETAIL GRID AFTER REVOKE
			Register(310429, 29890, null);
			//29892 DETAIL GRID BEFORE REVOKE
			Register(310431, 29892, null);
			//29870 DETAIL GRID BEFORE SAVE PART DATA
			Register(203954, 29870, null);
			//29876 DETAIL GRID AFTER INKEYDOWN
			Register(310338, 29876, null);
			//29879 DETAIL GRID BEFORE DELHEADER
			Register(310341, 29879, null);
			//29881 DETAIL GRID AFTER CHECK COLUMN
			Register(310345, 29881, null);
			//29883 DETAIL GRID AFTER CONTEXT POPUP
			Register(310419, 29883, null);
			//29885 DETAIL GRID AFTER FLUSH
			Register(310421, 29885, null);
			//29887 DETAIL GRID BEFORE SAVE
			Register(310423, 29887, null);
			//29900 DETAIL GRID PARAM LOADED EVENT
			Register(1000882, 29900, null);
			//29889 DETAIL GRID BEFORE DELETE ROW
			Register(310425, 29889, null);
			//29877 DETAIL GRID AFTER INIT LAYOUT
			Register(310339, 29877, null);
			//29891 DETAIL GRID AFTER SET ROW STYLE
			Register(310430, 29891, null);
			//29893 DETAIL GRID AFTER REFRESH
			Register(310432, 29893, null);
			//29767 GRID ADD KEY SEGMENT
			Register(41, 29767, null);
			//29776 GRID PERMISSION CHECK
			Register(125737, 29776, null);
			//29771 GRID COMBO REFERENCE
			Register(48, 29771, null);
			//29770 GRID COMBO SORT
			Register(44, 29770, null);
			//29777 TREE TIP INFO
			Register(125888, 29777, null);
			//29769 GRID COMBO GET SOURCE
			Register(43, 29769, null);
			//29768 GRID CHECK DATA MEET KEY VALUE
			Register(42, 29768, null);
			//29775 MASTER DETAIL RELATION
			Register(125736, 29775, null);
			//29773 GRID CREATE DETAIL TEMPLATE
			Register(125733, 29773, null);
			//29780 PERMISSION CHECK
			Register(215247, 29780, null);
			//29778 WEB GRID TYPE
			Register(125944, 29778, null);
			//29779 SELECTOR FORM TYPE
			Register(128616, 29779, null);
			//29772 GRID PURVIEW MODEL
			Register(125732, 29772, null);
			//29774 SELECTOR CHANGE VIEW TEMPLATE
			Register(125734, 29774, null);
		}
	}
}
