namespace Ixberex
{
    /// <summary>
    /// Parse callback of one table: receives the whole file content of the table.
    /// </summary>
    public delegate void DTableOnParse(byte[] fileData);
}
