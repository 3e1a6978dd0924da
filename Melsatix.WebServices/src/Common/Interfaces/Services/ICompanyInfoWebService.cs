/*
 * Contract for fetching a company's details, given the data string the service expects.
 */
using Melsatix.Common.Models.CompanyInfoService;

namespace Melsatix.Common.Interfaces.Services;

public interface ICompanyInfoWebService
{
    CompanyInfoDTO GetCompanyFromService(string encryptedData);
}
