using UnityEngine;

/// <summary>
/// One offer in the bank's list: its name and price, and whether it is bought or not on sale; a tap
/// opens its confirm dialog. An item the dialog does not fill keeps the product its prefab names.
/// </summary>
public class OfferBasicUI : MonoBehaviour
{
    public ProductId product_id;
    tk2dTextMesh tm_name;
    tk2dTextMesh tm_price;
    tk2dTextMesh tm_state;

    void Awake()
    {
        tm_name = transform.Find("Name").GetComponent<tk2dTextMesh>();
        tm_price = transform.Find("Price").GetComponent<tk2dTextMesh>();
        tm_state = transform.Find("State").GetComponent<tk2dTextMesh>();
        GetComponent<tk2dUIItem>().OnClick += () => Managers.dlgManager().addDlgConfirmPayments(product_id);
    }

    void OnEnable()
    {
        if (product_id != ProductId.PI_DEFAULT)
            init(product_id);
    }

    public void init(ProductId product_id)
    {
        this.product_id = product_id;
        tm_name.text = OfferCommon.productName(product_id);
        tm_price.text = CommonUIFuncs.getBankUsdFormat(BankModel.product(product_id).usd);
        tm_state.text = BankModel.isBought(product_id) ? DialogsS.DLG_BANK_TIME_IS_BOUGHT : !BankModel.isOnSale(product_id) ? DialogsS.DLG_BANK_NOT_ON_SALE : string.Empty;
    }
}
