/*
 * Company details read from the company info service: EIK, name and address.
 */
namespace Melsatix.Common.Models.CompanyInfoService;

public class CompanyInfoDTO
{
    public string EIK { get; set; }
    public string Name { get; set; }
    public string Address { get; set; }
}
