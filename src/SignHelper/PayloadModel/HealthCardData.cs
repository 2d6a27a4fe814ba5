/*
 * Health card data model with only an empty constructor.
 */
namespace SignHelper.PayloadModel
{
    public class HealthCardData
    {
        public HealthCardData()
        {

        }
    }
}
