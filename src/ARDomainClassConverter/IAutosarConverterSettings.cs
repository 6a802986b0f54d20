namespace torneTec.ZalmeRa.ARDomainClassConverter
{
    /// <summary>
    /// The files and the schema pair of one conversion.
    /// </summary>
    public interface IAutosarConverterSettings
    {
        string SourceFilename { get; }

        string TargetFilename { get; }

        AutosarConverterFactory.SchemaToSchemaTypes SchemaToSchemaTypes { get; set; }
    }
}
