namespace torneTec.ZalmeRa.ARDomainClassConverter
{
    /// <summary>
    /// Converts one AUTOSAR source file into its target file.
    /// </summary>
    public interface IAutosarConverter
    {
        CheckResult Convert();
    }
}
