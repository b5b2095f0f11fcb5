/*
 * Declares numeric codes for model metadata: foreign-key delete handling, field move direction,
 * special-field bits, model class categories, class type kinds and load granularity. Several enums
 * also list alias names that reuse the value of an earlier member.
 */
using System;

namespace Welroren.MDA.Base
{
    /// <summary>字段外键引用的删除检查
    /// 
    /// </summary>
    public enum FieldRefDelete_Code
    {
          /// <summary>
          /// The aliases map onto the four real codes; for example, CascadeDelete and AutoDelete
          /// equal Delete (2), and HandExecute and SetNull equal SetAsNull (3). Because the numbers
          /// are identical, a stored value cannot tell an alias from its target.
          /// </summary>
          No = 1
        , Delete = 2
        , SetAsNull = 3
        , Check = 4		//是字符 则判断"NoData"
        , Unknown = 99	//还不知道
          , None = No
          , AutoDelete = Delete
          , HandExecute = SetAsNull
          , RefuseDelete = Check
          , SetNull = SetAsNull
          , CascadeDelete = Delete
    }

    /// <summary>字段顺序移动方向
    /// 
    /// </summary>
    public enum MDA_FieldOrderCode
    {
          Up = -1
        , ZERO = 0
        , Down = 1
    }

    /// <summary>特殊字段代码
    /// 
    /// </summary>
    public enum MDA_SpecialFieldCode
    {
          /// <summary>
          /// Every value is a power of two except UniqueNameField, which is 6, the same as NoField
          /// (2) combined with NameField (4).
          /// </summary>
          Usual = 0
        , IDField = 1
        , NoField = 2
        , NameField = 4
        , TitleField = 8
        , RemarkField = 16
        , Timestamp = 32
        , UniqueNameField = 6
    }

    /// <summary>模型定义类别代码
    /// 
    /// </summary>
    public enum MDClassCode
    {
          /// <summary>
          /// The numbering has gaps, with Assembly through Privilege at 50 to 90. FuncType,
          /// ControlType and CommandType are each 100 plus their base code, so CommandType 115 =
          /// Command 15 + 100. Aliases such as LDBPlugin (Entity, 12) and RecForm (Form, 16) share
          /// the values of existing members.
          /// </summary>
          Unknown = 0
        , Enum = 2
        , Plugin = 3
        , PluginParam = 4
        , Atom = 5
        , Field = 6
        , Table = 7
        , DataFlow = 9
        , EntityField = 10
        , EntityTable = 11
        , Entity = 12
        , Function = 13
        , Control = 14
        , Command = 15
        , Form = 16
        , FuncType = 113
        , ControlType = 114
        , CommandType = 115
        , Assembly = 50
        , Menu = 60
        , MsgTemplate = 70
        , GlobalRight = 80
        , Privilege = 90
          , mdAtom = Atom
          , mdField = Field
          , mdTable = Table
          , mdEntity = Entity
          , mdForm = Form
          , FunctionType = FuncType
          , DataStruct = 8
          , View = 21
          , Query = 22
          , Process = 23
          , mdCommand = Command
          , mdCommandType = CommandType
          , mdFormEntity = 17
          , mdTreeEntity = 18
          , mdRowForm = 19
          , mdTreeForm = 20
          , LDBPlugin = Entity
          , MDTablePlugin = EntityTable
          , RecForm = Form
    }

    /// <summary>模型类的类型代码
    /// 
    /// </summary>
    public enum ModelClassTypeCode
    {
          Form = 1
        , ServerClass = 2
        , ClientClass = 3
        , PluginEditor = 5
        , CacheStrategy = 6
        , CachePostHandleFactory = 7
        , MsgResp = 8
        , SalaryCalculator = 9
    }

    /// <summary>模型数据的装载方式
    /// 
    /// </summary>
    public enum ModelDataLoadSize
    {
          LoadAll = 1
        , LoadByGroup = 2
        , LoadOneByOne = 3
    }


}
