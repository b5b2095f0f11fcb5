namespace Welroren.MDA.Base
{
    /// <summary>
    /// 按字段名取值: the generated expression code reads a record context's fields through this cast
    /// (MyApp's OrderDetails_Edit SubTotal); the record contexts (BaseRecContext) are one.
    /// </summary>
    public interface IGetDataIntID
    {
        RecField this[string fieldName] { get; }
    }
}
