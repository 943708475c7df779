namespace Extensions.Linq
{
    /// <summary>Reads a field or property value of an object (compiled by <see cref="ComponentOperator"/>).</summary>
    public delegate TValue Getter<TObject, TValue>(TObject obj);

    /// <summary>Writes a field or property value of an object (compiled by <see cref="ComponentOperator"/>).</summary>
    public delegate void Setter<TObject, TValue>(TObject obj, TValue value);
}
