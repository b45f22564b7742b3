/*
 * Binds the pooled page to ItemInfo so that shop sliders can use it as their page type.
 */
using UnityEngine;

public class ShopPage : GUI3DPooledPage<ItemInfo, ShopPage>
{
}
