// A product of a popup's product list (ProductItem); the garage popups' lists hold none.
public class PRODUCT_INFO
{
}
