using System;
using Welroren.MDA.Base;

namespace Welroren.MDA.PlugIn
{
    public enum MDTableEventType
    {
        ApplyUpdated = 1,
        PostApplyUpdated = 201,
        ApplyUpdating = 2,
        BindAdding = 3,
        BindUsrAdding = 39,
        BindCanceled = 4,
        BindCanceling = 5,
        BindDeleting = 6,
        BindEditing = 7,
        BindNewRow = 8,
        ClearErrorsed = 9,
        ColumnChanged = 10,
        ColumnChanging = 11,
        DataBinded = 12,
        DataChanged = 13,
        Deleted = 14,
        Deleting = 15,
        Disposed = 16,
        FieldAlignChanged = 17,
        FieldUpdatableChanged = 18,
        GettingColor = 19,
        GettingData = 20,
        Initialized = 21,
        MergedData = 22,
        MergingData = 23,
        Opened = 24,
        Opening = 25,
        Posted = 26,
        Posting = 27,
        Rollbacked = 28,
        RowChanged = 29,
        RowChanging = 30,
        RowCoping = 31,
        RowDeleted = 32,
        RowDeleting = 33,
        TableCleared = 34,
        TableClearing = 35,
        TableNewRow = 36,
        UnDataBinded = 37,
        UpdatableChanged = 38,
        SourcePositionChanging = 41,
        SourcePositionChanged = 42,
        BeforePost = Posting,
        AfterPost = Posted,
        MovePositioned = SourcePositionChanged,

        FetchingData = 101,
        FetchedData = 102,
        DoFetchData = 103,
        PreApplyUpdating = 110
    }

    public enum MDFieldEventType
    {
        BindChanging = 2,
        BindEditing = 3,
        Changed = 4,
        Changing = 5,
        [Obsolete("Please use Relationing instead")]
        ExecActioning = 6,
        GettingColor = 7,
        GettingMenu = 8,
        GettingQryOperators = 9,
        GettingRefCondition = 10,
        GettingRowText = 12,
        QrySeeking = 15,
        Relationing = 16,
        RowCoping = 17,
        Seeking = 18,
        SettingRowText = 19,
        UpdatableChanged = 21,
        GettingMask = 23,
    }
}
