// Stands in for the product identification service that
// Melsatix.WebServices.ProductIdentifierService.ProductsIdentificatorService posts to (Development: http://localhost:62282/).
// Each posted product data is appended to received/products.log.
using Melsatix.WebServices.ProductIdentifierService;

namespace OnlineServices;

public static class ProductIdentification
{
    public static void MapProductIdentification(this IEndpointRouteBuilder routes)
    {
        routes.MapPost("ProductIdentificatorService/api/ProductData", (ProductIdentificationDataDTO productIdentificationInfo) =>
        {
            Store.Append("products.log", productIdentificationInfo);
            return Results.Ok();
        });
    }
}
