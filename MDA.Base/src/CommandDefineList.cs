/*
 * Holds the command definitions that belong to one form definition and finds one by its command
 * number with a linear scan. When nothing matches, the caller's flag decides between returning
 * null and throwing.
 */
using System;
using Welroren.MDA.Utils;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 动作定义列表
    /// </summary>
    [Serializable]
    public class CommandDefineList : NamedChildList<FormDefine, CommandDefine, int>
    {
        public CommandDefineList(FormDefine Owner)
            : base(Owner)
        {
        }

        /// <summary>
        /// 根据编号获取动作
        /// </summary>
        /// <param name="Command_no">指定的编号</param>
        /// <param name="checkExists">动作不存在时是否抛出异常</param>
        /// <returns>
        /// 如果指定的动作不存在且checkExists为false，返回null
        /// </returns>
        public CommandDefine ByNo(int Command_no, bool checkExists)
        {
            // The scan follows list order, so if two commands share a number, the earlier one is
            // returned.
            foreach (var item in this)
            {
                if (item.Command_No == Command_no)
                    return item;
            }
            if (checkExists)
                throw new MDAException("动作组{0}中没有定义Command_No = {1}的动作", this.Parent.Name, Command_no);
            return null;
        }
    }
}
