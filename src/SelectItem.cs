/*
 * Drives an equipment picker that shows one filtered item list as a three-icon carousel (previous,
 * current, next) with price, bonus texts and buy/equip/unequip buttons. On enable, InitID calls
 * Populate to build the list from the static Type and Tag filters, then finds the item Shop
 * reports as current for itemType and stores its index in listNum. Paging by button or swipe goes
 * through TurnPage, which wraps the index and reloads the three icons. Button presses in OnRelease
 * call into Shop and then redraw the buttons from ItemNow's Purchased and Equipped flags; a buy
 * instead waits for Shop's PurchaseRefresh event.
 */
using UnityEngine;
using System.Collections.Generic;
//选择装备

public class SelectItem : MonoBehaviour
{
    /// <summary>
    /// Instance is set in Awake. Type, Tag and itemType must be set by other code before the picker
    /// is enabled, because Populate and InitID read them.
    /// </summary>
    public static SelectItem Instance;
    public static string Type;
    public static string Tag;
    public static SelectType itemType;
    //当前选中的装备icon  
    public GUI3DObject currentAvatarIcon;
    //当前选中装备的名称
    public GUI3DText AvatarName;
    //当前选择装备的详细
    public GUI3DText AvatarDescription;
    public GUI3DObject preIcon;
    public GUI3DObject currIcon;
    public GUI3DObject nextIcon;
    public GUI3DText currName;
    public GUI3DText currPrice;
    //当前选择的装备加成
    public GUI3DText AddCoin_percent;
    //当前选择的装备加成
    public GUI3DText AddScore_percent;
    //装备描述
    public GUI3DText description0;
    public GUI3DText description1;
    //装备属性
    public GUI3DText Property1;
    public GUI3DText Property2; 
    //当前选择装备的按钮
    public GUI3DButton Unload_Btn; 
    public GUI3DButton Equip_Btn;
    public GUI3DButton lastPage_Btn;
    public GUI3DButton nextPage_Btn;
    public GUI3DButton BuyItem;
    public GUI3DObject Equip_ok;
  
    private ItemInfo[] items;
    private List<ItemInfo> itemList = new List<ItemInfo>();
    /// <summary>
    /// Index of ItemNow in itemList. A value of -1 means no current item was matched, and TurnPage
    /// then does nothing.
    /// </summary>
    private int listNum = -1;
    private  ItemInfo ItemLast;
    /// <summary>
    /// ItemNow is the item on display and Item is the one equip and unequip act on. Paging sets
    /// both to the same item, but after an unequip Item becomes Shop's current item of the type.
    /// </summary>
    public  ItemInfo ItemNow;
    private  ItemInfo ItemNext;
    private  ItemInfo Item;
    private GameObject body;
    void Awake()
    {
  
        // The checks let any button stay unassigned. All buttons share OnRelease, which tells them
        // apart by GameObject name.
        Instance = this;
        if (lastPage_Btn)
            lastPage_Btn.ReleaseEvent += OnRelease;
        if (nextPage_Btn)
            nextPage_Btn.ReleaseEvent += OnRelease;
        if (Unload_Btn)
            Unload_Btn.ReleaseEvent += OnRelease;
        if (Equip_Btn)
            Equip_Btn.ReleaseEvent += OnRelease;
        if (BuyItem)
            BuyItem.ReleaseEvent += OnRelease;
    }
   /// <summary>
   /// Runs when Shop raises PurchaseRefresh after BuyItem_Btn subscribed it, and removes itself
   /// first so one click gives one refresh.
   /// </summary>
   public  void OnRefreshBtn()
   {
       Debug.Log("购买后  回调  刷新");
       Shop.Instance.PurchaseRefresh-=OnRefreshBtn;

       // A zero-price item is marked as purchased, so free items show the equip controls instead
       // of a price and Buy button.
       if (ItemNow.GetPrice()==0)
       {
           ItemNow.Purchased=true;
       }
       // Button rules: not owned shows price and Buy and hides the rest; owned but not equipped
       // shows Equip; equipped hides Equip and shows the equipped marker, and shows Unload only
       // when Unequippable (in this block Unload otherwise keeps its previous state). OnRelease,
       // TurnPage and InitID repeat these rules, so a change must be made in all four places.
       if (ItemNow.Purchased)
       {
           currPrice.transform.parent.gameObject.SetActive(false);
           BuyItem.gameObject.SetActive(false);
         
           if (ItemNow.Equipped)
           {

                if (ItemNow.Unequippable)
               {

                   Unload_Btn.gameObject.SetActive(true);
               }
                Equip_Btn.gameObject.SetActive(false);
               //true
               Equip_ok.gameObject.SetActive(true);
            
           }
           else
           {

               Equip_ok.gameObject.SetActive(false);
               //false
               Unload_Btn.gameObject.SetActive(false);
               Equip_Btn.gameObject.SetActive(true);
       
           }
       }
       else
       {
           Equip_ok.gameObject.SetActive(false);
           currPrice.transform.parent.gameObject.SetActive(true);
           BuyItem.gameObject.SetActive(true);
           Unload_Btn.gameObject.SetActive(false);
           Equip_Btn.gameObject.SetActive(false);

       }

    
    }

//检测按键事件
    void OnRelease(GUI3DOnReleaseEvent evt)
    {
       
        Debuger.Log("按键   " + evt.Target.name);
        // Cases match the button GameObject names, so renaming a button object in the scene stops
        // its case from running.
        switch (evt.Target.name)
        {
            case "btn_Left":
            {
                TurnPage(-1);
                break;
            }
            case "btn_Right":
            {
                TurnPage(1);
                break;
            }
            case "btn_Unload":
                {
                    // Unequips whatever Item points to, then reloads Item from Shop for this
                    // itemType. An itemType outside these cases returns before the redraw below.
                    Shop.Instance.Unequip(Item, false);
                    switch (itemType)
                    {
                        case SelectType.Hat:
                            Item = Shop.Instance.GetCurrentHat();
                            break;

                        case SelectType.Jetpack:
                            Item = Shop.Instance.GetCurrentJetpack();
                            break;
                        case SelectType.Scarf:
                            Item = Shop.Instance.GetCurrentScarf();
                            break;
                        case SelectType.Snowball:
                            Item = Shop.Instance.GetItem(Shop.SNOWBALL_FUEL_ID);
                            break;
                        case SelectType.Snowboard:
                            Item = Shop.Instance.GetCurrentSnowboard();
                            break;
                        case SelectType.Snowmobile:
                            Item = Shop.Instance.GetCurrentSnowmobile();
                            break;
                        case SelectType.character:
                            Item = Shop.Instance.GetCurrentCharacter();
                            break;
                        default:
                            return;

                    }
                    break;
                }
            case "BuyItem_Btn":
                Debug.Log("点击购买按钮——new" + ItemNow.Name + ItemNow.Id); 
                // Only subscribes OnRefreshBtn. The redraw below still uses ItemNow's Purchased
                // state as it is at this moment.
                Shop.Instance.PurchaseRefresh += OnRefreshBtn;
                break;
                
            case "btn_Equip":
                // Item can be null or differ from the shown item (for example after an unequip),
                // so the shown item is equipped.
                Item = ItemNow;
                Shop.Instance.Equip(Item);
                break;

            default:
                break;
        }
  


        // Redraws the buttons for ItemNow after every press, including paging, using the rules
        // described in OnRefreshBtn.
        if (ItemNow.GetPrice() == 0)
        {
            ItemNow.Purchased = true;
        }
        if (ItemNow.Purchased)
        {
            currPrice.transform.parent.gameObject.SetActive(false);
            BuyItem.gameObject.SetActive(false);

            if (ItemNow.Equipped)
            {

                if (ItemNow.Unequippable)
                {

                    Unload_Btn.gameObject.SetActive(true);
                }
                Equip_Btn.gameObject.SetActive(false);

                //true
                Equip_ok.gameObject.SetActive(true);

            }
            else
            {

                Equip_ok.gameObject.SetActive(false);
                //false
                Unload_Btn.gameObject.SetActive(false);
                Equip_Btn.gameObject.SetActive(true);

            }
        }
        else
        {
            Equip_ok.gameObject.SetActive(false);
            currPrice.transform.parent.gameObject.SetActive(true);
            BuyItem.gameObject.SetActive(true);
            Unload_Btn.gameObject.SetActive(false);
            Equip_Btn.gameObject.SetActive(false);

        }
    }


    /// <summary>
    /// 左右翻页       左移-1  右移+1
    /// </summary>
    /// <param name="moveNum">Move number.</param>
    void TurnPage(int moveNum)
    {
        // listNum stays -1 until InitID matches an item, so paging before that, or after a failed
        // match, is ignored.
        if (listNum < 0)
        {
            return;
        }
        int listCount = itemList.Count;
        // Wraps in both directions. With 5 items, listNum 0 and moveNum -1 give i = -1, and the
        // loop adds 5 to reach 4. listNum 4 and moveNum 1 give 5 % 5 = 0.
        int i = listNum + moveNum;
        while (i < 0)
        {
            i = i + listCount;
        }

        listNum = i % listCount;
        ItemNow = itemList[listNum];
        //每次通过左右按键切换，都会更改当前选中装备
        Item = ItemNow;
        if (ItemNow.AddCoin_percent != 0)
        {
            // The bonus value is multiplied by 100 for display, so 0.15 shows as 15%.
            AddCoin_percent.Text = "金币获得加成" + ItemNow.AddCoin_percent * 100 + "%";
        }
        else
        {

            AddCoin_percent.Text = "金币获得加成" + ItemNow.AddCoin_percent * 100 + "%";
        }
        if (ItemNow.AddScore_percent != 0)
        {
            AddScore_percent.Text = "分数获得加成" + ItemNow.AddScore_percent * 100 + "%";
        }
        else
        {
            AddScore_percent.Text = "分数获得加成" + ItemNow.AddScore_percent * 100 + "%";
        }
       
        if (ItemNow.GetPrice()==0)
        {
            ItemNow.Purchased=true;
        }
        if (ItemNow.Purchased)
        {
            currPrice.transform.parent.gameObject.SetActive(false);
            BuyItem.gameObject.SetActive(false);
          
            if (ItemNow.Equipped)
            {

                if (ItemNow.Unequippable)
                {

                    Unload_Btn.gameObject.SetActive(true);
                }
                Equip_Btn.gameObject.SetActive(false);

                //true
                Equip_ok.gameObject.SetActive(true);

            }
            else
            {

                Equip_ok.gameObject.SetActive(false);
                //false
                Unload_Btn.gameObject.SetActive(false);
                Equip_Btn.gameObject.SetActive(true);

            }
        }
        else
        {
            Equip_ok.gameObject.SetActive(false);
            currPrice.transform.parent.gameObject.SetActive(true);
            BuyItem.gameObject.SetActive(true);
            Unload_Btn.gameObject.SetActive(false);
            Equip_Btn.gameObject.SetActive(false);

        }
        
        // HardCash items show OrigPrice times 500, so OrigPrice 3 shows 1500; other items show
        // OrigPrice unchanged.
        int bai = 1;
        if (ItemNow.HardCash)
            bai = 500;

        currPrice.Text = (ItemNow.OrigPrice * bai).ToString();
        currName.Text = ItemNow.Name;
        

        // Neighbours wrap around the ends. With 5 items, index 0 shows index 4 on the left and
        // index 1 on the right; with a single item, all three icons show that item.
        if (listNum == 0)
        {
            ItemLast = itemList[itemList.Count - 1];
        }
        else
        {

            ItemLast =  itemList[listNum - 1];
        }
        if (listNum == itemList.Count - 1)
        {
            ItemNext =  itemList[0];
        }
        else
        {
            ItemNext = itemList[listNum + 1];
        }

        // The carousel icons pass reality as false, so LoadIcon shrinks large pictures.
        LoadIcon(ItemNow, currIcon);
        LoadIcon(ItemLast, preIcon);
        LoadIcon(ItemNext, nextIcon);
    }
    // Use this for initialization
    void Start()
    {
    }
    //根据当前选择装备的类型，确定当前选择装备的值，初始化商品列表中的游标值
    void InitID()
    {
        
        // Populate must run first because the index search below uses the freshly built itemList.
        // listNum and Item are reset so an early return leaves paging disabled.
        Populate();//装载要显示的商品信息
        listNum = -1;
        Item = null;
        switch (itemType)
        {
            case SelectType.Hat:
                 Item = Shop.Instance.GetCurrentHat();
                break;
            case SelectType.Jetpack:
                Item = Shop.Instance.GetCurrentJetpack();
                break;
            case SelectType.Scarf:
                Item =  Shop.Instance.GetCurrentScarf();
                break;
            case SelectType.Snowball:
                Item =  Shop.Instance.GetCurrentSnowball();
                break;
            case SelectType.Snowboard:
                Item =  Shop.Instance.GetCurrentSnowboard();
                break;
            case SelectType.Snowmobile:
                Item = Shop.Instance.GetCurrentSnowmobile();
                break;
            case SelectType.character:
                Item = Shop.Instance.GetCurrentCharacter();
                break;
            default:
                return;

        }
        //in   case  some item  is the defalut  item 
        if (Item == null)
            Item = itemList[0];
       

        // Finds the current item's index so paging starts from it; if nothing matches, listNum
        // stays -1 and the shown item is not updated.
        for (int i = 0; i < itemList.Count; i++)
        {
          
            if (Item.Id == itemList[i].Id)
            {
             
                //获取当前装备对应的计数值
                listNum = i;
                //当前需要读取的装备
                ItemNow = itemList[i]; 
                currPrice.Text = ItemNow.GetPrice().ToString();
                currName.Text = ItemNow.Name;

                if (ItemNow.AddCoin_percent != 0)
                {
                    AddCoin_percent.Text = "金币获得加成" + ItemNow.AddCoin_percent * 100 + "%";
                }
                else
                {

                    AddCoin_percent.Text = "金币获得加成" + ItemNow.AddCoin_percent * 100 + "%";
                }
                if (ItemNow.AddScore_percent != 0)
                {
                    AddScore_percent.Text = "分数获得加成" + ItemNow.AddScore_percent * 100 + "%";
                }
                else
                {
                    AddScore_percent.Text = "分数获得加成" + ItemNow.AddScore_percent * 100 + "%";
                }
           
        // Same free-item and button rules as OnRefreshBtn, except that this block also hides
        // Unload when the equipped item cannot be unequipped.
        if (ItemNow.GetPrice()==0)
        {
            ItemNow.Purchased=true;
        }

        //动态修改装备信息        
        if (ItemNow.Purchased)
        {
            currPrice.transform.parent.gameObject.SetActive(false);
            BuyItem.gameObject.SetActive(false);
          
            if (ItemNow.Equipped)///判定当前选择的装备是否已经装备
            {

                if (ItemNow.Unequippable)///判定当前选择的装备是否可以卸下
                {

                    Unload_Btn.gameObject.SetActive(true);
                }
                else
                {
                    Unload_Btn.gameObject.SetActive(false);
                }
                
                Equip_Btn.gameObject.SetActive(false);
                Equip_ok.gameObject.SetActive(true);

            }
            else
            {

                Equip_ok.gameObject.SetActive(false);

                Unload_Btn.gameObject.SetActive(false);
                Equip_Btn.gameObject.SetActive(true);

            }


        }
        else
        {
            Equip_ok.gameObject.SetActive(false);
            currPrice.transform.parent.gameObject.SetActive(true);
            BuyItem.gameObject.SetActive(true);
            Unload_Btn.gameObject.SetActive(false);
            Equip_Btn.gameObject.SetActive(false);

        }
        
        //相关状态完成，获取和当前装备类型相关的列表中装备的数目，并提前读取上一个和后一个装备
        if (i == 0)
        {
           ///////////////当前装备在左边的位置定位
           ItemLast = itemList[itemList.Count-1];
        }
        else
        {
            //获取当前的装备在左侧的位置装备缩略图
            ItemLast =  itemList[i-1];
        }
        // Same wrap-around neighbour choice as TurnPage. The icons themselves are loaded
        // afterwards by OnEnable, not here.
        if (i == itemList.Count - 1)
        {
           //////////////当前装备在右边的位置定位
            ItemNext =  itemList[0];

        }
        else
        {
            ItemNext = itemList[i+1];
        }
            }
           
        }

    }
    /// <summary>
    /// Populate
    /// </summary>
    private void Populate()
    {
        // Rebuilds itemList from Shop's items of the static Type, discarding the previous list on
        // each call.
        itemList.Clear();
        items = Shop.Instance.GetItemsByType(Type);

        string[] tags = null;
        // A non-empty Tag is split on ';' and an item is kept when its Tag equals any part, so Tag
        // "a;b" keeps items tagged a or b. With a tag filter HardCash items are dropped; without
        // one they are kept.
        if (Tag != string.Empty)
        {
  //详细定位物品，物品分类更细致
            tags = Tag.Split(';');
        }
        //evey tpye items information 
        if (items != null)
        {

            for (int j = 0; j < items.Length; j++)
            {
                
                ItemInfo  thisItem = items[j];
                // Hidden items, IsTegraItem items and one-time market items are skipped whatever
                // the tag filter.
                if (thisItem.HiddenItem || thisItem.IsTegraItem)
                    continue;
                    
                /////检测物品是否为限时物品，如果是，隐藏
                    if (thisItem is MarketItemInfo)
                    {
                        if (((MarketItemInfo)thisItem).OneTime)
                            continue;
                    }
                if (tags != null)
                {
                    foreach (string tag in tags)
                    {
                        if (thisItem.Tag == tag)
                        {
                            //装备是否是硬通货来购买的
                            if (thisItem.HardCash == false)
                            {
                                itemList.Add(thisItem);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    itemList.Add(thisItem);
                }
            }
        }

        //create two  lists
      List<ItemInfo> bought = new List<ItemInfo>();
       List<ItemInfo> unbought = new List<ItemInfo>();
      
       //first
        for (int i = 0; i <itemList.Count; i++)
        {
            // Reorders the list so owned items (price 0 or Purchased) come first and unowned ones
            // after, each group in Shop's order. For example, [A unowned, B owned, C owned]
            // becomes [B, C, A].
            if (itemList[i].GetPrice() == 0 || itemList[i].Purchased)
            {
                bought.Add(itemList[i]);
            }
            else
            {
                unbought.Add(itemList[i]);
            }
         
        }
        //second  remove
        itemList.Clear();
        //adding  previous information
        //1   bought 
        for (int i = 0; i < bought.Count; i++)
        {
            itemList.Add(bought[i]);
        }
        //2   un  bought
        for (int i = 0; i < unbought.Count; i++)
        {
            itemList.Add(unbought[i]);
        }
    }
    /// <summary>
    /// The HD material for the gear's skin is loaded before the picture name is checked. An item
    /// with no picture still triggers that load but leaves the icon unchanged.
    /// </summary>
    void LoadIcon(ItemInfo gear, GUI3DObject icon,bool reality=false)
    {

        if (gear != null && icon != null)
        {
            icon.ObjectSize = Vector2.zero;
            GUI3DSkinType hdSkin = GUI3DGlobalParameters.Instance.GetSkinType(gear.HdPictureGroup, gear.HdPictureName);
            GUI3DSkinType skin= GUI3DGlobalParameters.Instance.GetSkinType(gear.PictureGroup, gear.PictureName);
            GUI3DGlobalParameters.Instance.LoadHDMaterial(hdSkin, skin, false);
            if (gear.PictureGroup == null||gear.PictureGroup == string.Empty||gear.PictureName == string.Empty||gear.PictureName==null)
                return;
            icon.RefreshMaterial(gear.PictureGroup, gear.PictureName);
            icon.RefreshUV();
      
            //图片左右位置图片显示的尺寸

            if (!reality)
            {
                //左右显示的图标
               if (icon.ObjectSize.x > 150)
               {
                   // Shrinking applies only when reality is false, and the two checks run in order
                   // on the same size. 240x300 becomes 160x200 and stops there, while 180x360
                   // becomes 120x240 and then 90x180.
                   icon.ObjectSize = icon.ObjectSize * (float)2 / 3;
                   icon.RefreshUV();
               }
                //图片上下显示的大小
               if (icon.ObjectSize.y>200)
               {
                   icon.ObjectSize = icon.ObjectSize * (float)3 / 4;
                   icon.RefreshUV();
               }
            }


        }
    }

    /// <summary>
    /// A right swipe pages back (-1) and a left swipe pages forward (+1).
    /// </summary>
    void RightEvent()
    {


        TurnPage(-1);
    }
    void LeftEvent()
    {
        TurnPage(1);
    }

    void OnEnable()
    {

        // Handlers are added here and removed in OnDisable, so each enable/disable pair leaves no
        // extra subscription.
        TouchControl.SlideLeftEvent += LeftEvent;
        TouchControl.SlideRightEvent += RightEvent;
        Debug.Log(Type + " : " + Tag + " : " + itemType);
        // InitID must run before the icons load because it sets ItemNow, ItemLast and ItemNext.
        // When it finds no match, these keep their earlier values.
        InitID();

        // The equipped character's icon passes reality as true, so it keeps its full size.
        LoadIcon(Shop.Instance.GetCurrentCharacter(), currentAvatarIcon, true);
        ItemInfo   avater=  Shop.Instance.GetCurrentCharacter();
        AvatarName.Text = avater.Name;
        AvatarDescription.Text = avater.Description;
  
    Property1.Text = "得分 +" + avater.AddScore_percent + "%";
    Property2.Text = "金币 +" + avater.AddCoin_percent + "%"; 
        //当前选择的装备
        LoadIcon(ItemNow, currIcon);
        LoadIcon(ItemLast, preIcon);
        LoadIcon(ItemNext, nextIcon);
    }

    /// <summary>
    /// Depth-first: sets the layer on go and on every descendant. A null or destroyed object
    /// returns at once.
    /// </summary>
    public void SetLayerRecursively(GameObject go, int layer)
    {
        if (!go)
            return;
        go.layer = layer;
        foreach (Transform child in go.transform)
            SetLayerRecursively(child.gameObject, layer);
    }
    //关闭自己选择装备界面
    void OnDisable()
    {
        // Removing the swipe handlers stops TurnPage from running while the picker is inactive.
        TouchControl.SlideLeftEvent -= LeftEvent;
        TouchControl.SlideRightEvent -= RightEvent;
       Destroy(body);
    }

}
