/*
 * Describes one currency record for XmlSerializer. The root and every element are bound to the
 * same data-contract XML namespace, so a matching element name in any other namespace is not
 * mapped and its property keeps its default value.
 */
using System;
using System.Xml.Serialization;

namespace Melsatix.WebServices.CurrencyService;

/// <summary>
/// When deserializing, XmlSerializer throws if the document's root is not Currency in this
/// namespace.
/// </summary>
[XmlRoot(ElementName = "Currency", Namespace = "http://schemas.datacontract.org/2004/07/Currencies.Models")]
public class CurrencyDTO
{

    [XmlElement(ElementName = "Code", Namespace = "http://schemas.datacontract.org/2004/07/Currencies.Models")]
    public string Code { get; set; }
    
    [XmlElement(ElementName = "CurrencyName", Namespace = "http://schemas.datacontract.org/2004/07/Currencies.Models")]
    public string CurrencyName { get; set; }
    
    /// <summary>
    /// Read as xs:dateTime text, so a value in any other date format makes deserialization fail.
    /// </summary>
    [XmlElement(ElementName = "Date", Namespace = "http://schemas.datacontract.org/2004/07/Currencies.Models")]
    public DateTime Date { get; set; }
    
    [XmlElement(ElementName = "Gold", Namespace = "http://schemas.datacontract.org/2004/07/Currencies.Models")]
    public decimal Gold { get; set; }
    
    [XmlElement(ElementName = "ID", Namespace = "http://schemas.datacontract.org/2004/07/Currencies.Models")]
    public string ID { get; set; }
    
    /// <summary>
    /// Expects the XML boolean forms "true", "false", "1" or "0".
    /// </summary>
    [XmlElement(ElementName = "IsEdit", Namespace = "http://schemas.datacontract.org/2004/07/Currencies.Models")]
    public bool IsEdit { get; set; }
    
    [XmlElement(ElementName = "Oppositerate", Namespace = "http://schemas.datacontract.org/2004/07/Currencies.Models")]
    public decimal Oppositerate { get; set; }
    
    /// <summary>
    /// Decimal values use the invariant XML number format, with a dot as the separator, whatever
    /// the machine culture.
    /// </summary>
    [XmlElement(ElementName = "Rate", Namespace = "http://schemas.datacontract.org/2004/07/Currencies.Models")]
    public decimal Rate { get; set; }
    
    [XmlElement(ElementName = "RateDiff", Namespace = "http://schemas.datacontract.org/2004/07/Currencies.Models")]
    public decimal RateDiff { get; set; }
}
