/*
 * Represents one function of an entity interface: it stores the IDs of the interface, the function
 * and their sources, and resolves them to FunctionDefine objects through its owning
 * EntityInterfaceDefine. Load fills the IDs from a record but leaves Owner unset, so AssignOwner
 * or a Copy overload must run before FromFunc or Func are read. Each Copy overload clones the
 * entry for another owner and remaps Func_ID to that owner's function.
 */
#define Logger

using System;
using System.Windows.Forms;

namespace Welroren.MDA.Base
{
    /// <summary>
    /// 实体接口功能类。一个接口可能包含1～N个功能
    /// </summary>
    [Serializable()]
    public class EntityInterfaceFunc : BaseModalObject<int>
    {
        public EntityInterfaceFunc()
        {
        }

        /// <summary>
        /// 接口功能所属接口定义
        /// </summary>
        public EntityInterfaceDefine Owner
        {
            get;
            private set;
        }

        /// <summary>
        /// Sets the ID together with the reference so EntityInterface_ID always matches the
        /// assigned owner.
        /// </summary>
        internal void AssignOwner(EntityInterfaceDefine Owner) {
            this.Owner = Owner;
            this.EntityInterface_ID = Owner.EntityInterface_ID;
        }

        /// <summary>
        /// 加载功能接口对象
        /// </summary>
        public override void Load(IRecContext reader)
        {
            // Record column names differ from property names; for example, the "FromFunction_ID"
            // column feeds FromFunc_ID.
            EntityInterface_ID = reader["EntityInterface_ID"].AsInt;
            FromFunc_ID = reader["FromFunction_ID"].AsInt;
            FromEntity_ID = reader["FromEntity_ID"].AsInt;

            //功能ID
            Func_ID = reader["Function_id"].AsInt;
            //所属功能类定义
            Entity_ID = reader["Entity_id"].AsInt;
        }

        /// <summary>
        /// 克隆。不继承自实现IClone接口的基类，所以不写在基类中
        /// </summary>
        internal EntityInterfaceFunc Copy(EntityInterfaceDefine Owner)
        {
            // MemberwiseClone copies every field, including the old Owner; the lines below replace
            // the owner-dependent ones.
            EntityInterfaceFunc clone= this.MemberwiseClone() as EntityInterfaceFunc;

            clone.Owner = Owner;
            clone.EntityInterface_ID = Owner.EntityInterface_ID;
            clone.FromFunc_ID = FromFunc_ID;
            clone.FromEntity_ID = FromEntity_ID;
            clone.Entity_ID = Owner.Entity_ID;

            // Remaps the function by name. For example, if Func_ID 7 names "Save" in the entity
            // found by this.Entity_ID, the clone gets the ID of "Save" in the new owner's entity.
            clone.Func_ID = Owner.Entity.Funcs[
                EntityDefine.GetByID(this.Entity_ID, true).Funcs[this.Func_ID, true].Function_Name, true].ID;

            return clone;
        }

        /// <summary>
        /// 克隆。不继承自实现IClone接口的基类，所以不写在基类中
        /// </summary>
        internal EntityInterfaceFunc Copy(EntityInterfaceDefine Owner, EntityInterfaceDefine ParentInterface)
        {
            EntityInterfaceFunc clone = this.MemberwiseClone() as EntityInterfaceFunc;

            clone.Owner = Owner;
            // These IDs come from ParentInterface rather than Owner, so the clone points at the
            // parent's interface and entity.
            clone.EntityInterface_ID = ParentInterface.EntityInterface_ID;
            clone.FromFunc_ID = FromFunc_ID;
            clone.FromEntity_ID = ParentInterface.Entity_ID;
            clone.Entity_ID = ParentInterface.Entity_ID;

            // The parent resolves the current Func_ID to its own matching entry, whose Func_ID the
            // clone keeps.
            clone.Func_ID = ParentInterface.GetFunc(this.Func_ID).Func_ID;

            return clone;
        }

        /// <summary>
        /// 所属接口ID。存储为数据库字段
        /// </summary>
        public int EntityInterface_ID
        {
            get;
            private set;
        }

        /// <summary>
        /// 来源功能，指实体MDA版本功能的ID。存储为数据库字段
        /// </summary>
        public int FromFunc_ID
        {
            get;
            private set;
        }

        /// <summary>
        /// 来源实体的ID。存储为数据库字段
        /// </summary>
        public int FromEntity_ID
        {
            get;
            private set;
        }

        /// <summary>
        /// 功能ID。存储为数据库字段
        /// </summary>
        public int Func_ID
        {
            get;
            private set;
        }

        /// <summary>
        /// 所属功能实体定义。存储为数据库字段
        /// </summary>
        public int Entity_ID
        {
            get;
            private set;
        }

        /// <summary>
        /// 来源实体中的来源功能定义
        /// </summary>
        public FunctionDefine FromFunc
        {
            get
            {
                // Looked up through Owner.FromEntity using FromFunc_ID, so Owner must be assigned
                // first.
                return Owner.FromEntity.Funcs[FromFunc_ID, true];
            }
        }

        /// <summary>
        /// 所属功能类定义，当前接口中的功能
        /// </summary>
        public FunctionDefine Func
        {
            get
            {
                // Same lookup as FromFunc, but in Owner.Entity by Func_ID.
                return Owner.Entity.Funcs[Func_ID, true];
            }
        }

    }
}
