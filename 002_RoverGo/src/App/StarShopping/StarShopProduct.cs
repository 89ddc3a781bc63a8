namespace RoverGo.App.StarShopping
{
    /// <summary>
    /// A product of the star shop. Only the contracts refer to it here.
    /// </summary>
    public class StarShopProduct
    {
    }
}
