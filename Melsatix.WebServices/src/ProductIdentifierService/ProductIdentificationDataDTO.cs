/*
 * Client details that ProductsIdentificatorService serializes with Newtonsoft.Json and posts as
 * the request body.
 */
using System;

namespace Melsatix.WebServices.ProductIdentifierService;
public class ProductIdentificationDataDTO
{
    public string IP { get; set; }
    public DateTime ClientTime { get; set; }
    public string Version { get; set; }
    public string UserID { get; set; }
    public byte Identifier { get; set; }
    public string Email { get; set; }
    public string OperationSystem { get; set; }
}
