namespace WELVORIO.Utilities
{
    /// <summary>
    /// How ToAppDateString writes a date: Short "dd-MM-yyyy", Long "dd MMMM yyyy", DateTime
    /// "dd-MM-yyyy HH:mm:ss".
    /// </summary>
    public enum DateTimeFormat
    {
        Short,
        Long,
        DateTime
    }
}
