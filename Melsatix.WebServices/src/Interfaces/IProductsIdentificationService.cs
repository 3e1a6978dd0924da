/*
 * Contract for posting a product's identification data, such as version, user and operating
 * system, to a service.
 */
using Melsatix.WebServices.ProductIdentifierService;
using System.Threading.Tasks;

namespace Melsatix.WebServices.Interfaces;

public interface IProductsIdentificationService
{
    Task SendProductInformation(ProductIdentificationDataDTO productIdentificationInfo);
}
