/*
 * Payload class for health card data; it declares no members.
 */
namespace SignHelper.Payloads
{
    public class PayloadHealthCardData
    {
        
    }
}
