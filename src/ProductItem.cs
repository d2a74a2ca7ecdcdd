using UnityEngine;

// An entry of a popup's product list (GaragePopup, NewCarPopup OnUpdateActiveItem): it keeps the product it shows.
public class ProductItem : MonoBehaviour
{
    public PRODUCT_INFO _ProductInfo { get; private set; }

    public void Init(PRODUCT_INFO info)
    {
        _ProductInfo = info;
    }
}
