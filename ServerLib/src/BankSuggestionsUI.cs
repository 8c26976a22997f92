using UnityEngine;

/// <summary>
/// The goods a product gives (crystals and gold) and, before buying, the VIP points it brings.
/// </summary>
public class BankSuggestionsUI : MonoBehaviour
{
    public void init(ProductId product_id, bool show_vip_points, bool is_bought)
    {
        ProductInfo product = BankModel.product(product_id);
        transform.Find("Goods").GetComponent<tk2dTextMesh>().text = string.Format(DialogsS.DLG_BANK_GOODS, product.crystals, product.gold);
        tk2dTextMesh tm_vip = transform.Find("Vip").GetComponent<tk2dTextMesh>();
        if (show_vip_points && !is_bought)
            tm_vip.textWith2Colors(DialogsS.DLG_BUY_CRYSTAL_CONFIRM_VIP_POINTS, BankModel.vipPoints(product.usd), TextGradient.YELLOW, "VIP");
        else
            tm_vip.text = string.Empty;
    }
}
