using Welroren.MDA.Base;

namespace Welroren.MDA.Forms
{
    /// <summary>A unit that moves through its records itself (the workbench's move commands ask it first).</summary>
    public interface IMoveCommand
    {
        bool FirstEnabled();
        void FirstRecord();
        bool PreviousEnabled();
        void PreviousRecord();
        bool NextEnabled();
        void NextRecord();
        bool LastEnabled();
        void LastRecord();
    }

    /// <summary>A unit that adds, deletes and drops changes of its records itself.</summary>
    public interface IEditCommand
    {
        bool AddEnable();
        void AddRecord();
        bool DeleteEnable();
        void DeleteRecord();
        void DropModify();
    }

    /// <summary>A tree whose nodes the workbench's tree commands edit.</summary>
    public interface ITreeNodeEdit
    {
        EntityTableDefine ETableDefine { get; }
        bool CanSetAsRoot();
        void SetAsRoot();
        void AddBrother();
        void AddChild();
        void Delete();
    }

    /// <summary>A grid whose selected rows can be edited all at once.</summary>
    public interface IBatchEdit
    {
        bool CanBatch();
        void DoBatch();
    }

    /// <summary>A grid whose rows can be reordered by their sequence field.</summary>
    public interface IRecordMove
    {
        bool CanRecMove();
        void ExecuteRecMove();
    }
}
