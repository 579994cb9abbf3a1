/*
 * Groups public nullable integer and string fields with no methods; code in the same assembly
 * reads and sets them directly.
 */
namespace MusicTag.Exporters
{
internal class FactoryParserExporter
{
	/// <summary>
	/// Each int? field starts as null until something assigns it.
	/// </summary>
	public int? m_ParserError;
	public string _ProcTemplate;
	public int? _IdentifierError;
	public string _ObjectError;
	public int? predicateError;
	public string _ReponseError;
	public int? _PrinterError;
	public string configurationError;
	public string m_ProductError;
	public string setterError;
	public string m_CustomerError;
	public string _ServiceError;
	public string m_TemplateError;
	public string errorError;
	public string propertyError;
}
}
