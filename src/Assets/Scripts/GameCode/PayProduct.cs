/*
 * Returns the store's localized price string when GameManager's productInfo JSON object has a key
 * equal to info.ios_id; otherwise returns "¥" plus the configured price.
 */
using System.Collections;
using LitJson;

/// <summary>
/// 充值商品: 显示的价格(商店返回了本地价格时用它, 否则用配置的价格)
/// </summary>
public class PayProduct {
    public static string getPrize(pay_info info) {
        JsonData products = UnitySingleton<GameManager>.Instance.productInfo;
        if (products != null && products.IsObject && ((IDictionary) products).Contains(info.ios_id)) {
            return products[info.ios_id].ToString();
        }
        return "¥" + info.price;
    }
}
