// The game's scene, as Unity's scene file would hold it, built in code. No art: sprites are blank.
using System;
using System.Linq;
using FancyScrollView;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Runs inside Engine.Build on the first load and on each scene reload. Engine.Build then wakes
    /// the active root objects made here.
    /// </summary>
    public static void Build()
    {
        var persistent = new GameObject("persistent");
        persistent.AddComponent<ConnectApi>();
        persistent.AddComponent<InApp>();

        // Unity3dAds is added on its own so Fill can link its empty public fields.
        var ads = new GameObject("ads", typeof(AdMobBannerMe), typeof(AdMobBannerInterstitialMe), typeof(AdMobRewardedVideoMe), typeof(AppList));
        Fill(ads.AddComponent<Unity3dAds>());

        // The canvas carries a RectTransform, so every child made under it through Child gets one
        // too.
        var canvas = new GameObject("canvas", typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler));
        var scaller = canvas.AddComponent<WebglScaller>();
        var top = canvas.AddComponent<TopMenu>();
        var mainMenu = Menu<MainMenu>(canvas);
        // Order matters. The code below reaches ShopMenu, SkinMenu, MapMenu and PopupMenu at
        // indexes 5 to 8, and TopMenu gets the menus' objects in this same order.
        var menus = new Component[] { mainMenu, Menu<WaitMenu>(canvas), Menu<GameMenu>(canvas), Menu<BoardMenu>(canvas), Menu<SettingsMenu>(canvas),
            Menu<ShopMenu>(canvas), Menu<SkinMenu>(canvas), Menu<MapMenu>(canvas), Menu<PopupMenu>(canvas), Menu<RateMenu>(canvas) };
        top.menuGameObjectArr = menus.Select(m => m.gameObject).ToArray();

        var shop = (ShopMenu)menus[5];
        // Linked by hand before Fill, which fills only null fields and so leaves this one as it
        // is.
        shop.priceTextArray = new[] { Child<Text>(shop, "remove_ads_yumyioPriceText") };
        var skin = (SkinMenu)menus[6];
        skin.scroller07Scene = Child<Example07Scene>(skin, "scroller07Scene");
        // The scene component and the menu share one scroll view.
        skin.scroller07Scene.scrollView = skin.scroller = Child<Example07ScrollView>(skin, "scroller");
        Fill(skin.scroller07Scene);
        var map = (MapMenu)menus[7];
        map.scroller06Scene = Child<Example06Scene>(map, "scroller06Scene");
        map.scroller06Scene.scrollView = map.scroller = Child<Example06ScrollView>(map, "scroller");
        var prefabs = new GameObject("prefabs");
        // The prefab root is inactive, so the three map prefabs under it are not woken when the
        // scene is built.
        prefabs.SetActive(false);
        map.mapPrefabArray = Enumerable.Range(0, 3).Select(i => Child<Transform>(prefabs.transform, "mapPrefab" + i).gameObject).ToArray();
        // Filled after the hand links above, so those links are kept.
        foreach (var menu in menus) Fill(menu);

        // PopupMenu is a child of the canvas and so has a RectTransform, which this cast needs.
        scaller.popupRectTransform = (RectTransform)menus[8].transform;
        scaller.shopMenu = (RectTransform)shop.transform;
        Fill(scaller);
        Fill(Child<AppListUI>(canvas.transform, "appListUI"));
        // The effects get their own children and no Fill.
        Child<StarUIEfect>(canvas.transform, "star");
        Child<UIRotate>(canvas.transform, "rotate");
        Child<UIScale>(canvas.transform, "scale");

        new GameObject("camera", typeof(Camera)).tag = "MainCamera";
        // Fill gives any Move_02 field whose type is already on the player, such as BoxCollider,
        // that same component.
        var player = new GameObject("player", typeof(Hole), typeof(EnableController), typeof(BoxCollider)) { tag = Tags.player };
        Fill(player.AddComponent<Move_02>());
        new GameObject("crown").AddComponent<CrownTrack>().playerUniqID = 0;

        var traffic = new GameObject("traffic").AddComponent<Traffic>();
        // Builds five routes of three points, with point i of route r at (i*10, 0, r*10); route
        // 2's point 1 is at (10, 0, 20).
        traffic.waypointArray = Enumerable.Range(0, 5).Select(r => Child<Transform>(traffic.transform, "route" + r)).ToArray();
        for (int r = 0; r < 5; r++)
            for (int i = 0; i < 3; i++)
                Child<Transform>(traffic.waypointArray[r], "point" + i).position = new Vector3(i * 10, 0, r * 10);
        var cars = new GameObject("car");
        for (int i = 0; i < 2; i++)
        {
            var car = Child<Car>(cars.transform, "car" + i);
            // Car i gets route i and start index i. Traffic.getPath for these gives car 0 all
            // three points of route 0 and car 1 the last two of route 1.
            car.waypointIndex = i;
            car.startIndex = i;
            car.startDelay = 1;
            car.gameObject.tag = Tags.Unit;
            car.gameObject.AddComponent<Unit>();
            // The car's own collider is off and its body is kinematic and frozen; the accident
            // child carries the active collider.
            car.gameObject.AddComponent<BoxCollider>().enabled = false;
            var body = car.gameObject.AddComponent<Rigidbody>();
            body.isKinematic = true;
            body.constraints = RigidbodyConstraints.FreezeAll;
            Child<CarEnterAccident>(car.transform, "accident" + i).gameObject.AddComponent<BoxCollider>();
        }
        for (int i = 1; i < 3; i++)
        {
            var unit = new GameObject("unit" + i, typeof(BoxCollider)) { tag = Tags.Unit }.AddComponent<Unit>();
            unit.transform.position = new Vector3(i * 5, 0, 5);
            // Disabled units are still woken, because Engine.Wake sends Awake whatever the enabled
            // state. Both therefore join Unit.InstanceArray but get no Update.
            unit.enabled = false;
        }
    }

    static T Menu<T>(GameObject canvas) where T : Component
    {
        // Each menu is a child named after its type, given a CanvasGroup and left inactive.
        var menu = Child<T>(canvas.transform, typeof(T).Name);
        menu.gameObject.AddComponent<CanvasGroup>();
        menu.gameObject.SetActive(false);
        return menu;
    }

    static T Child<T>(Component parent, string name) where T : Component => Child<T>(parent.transform, name);

    static T Child<T>(Transform parent, string name) where T : Component => (T)Child(parent, name, typeof(T));

    static Component Child(Transform parent, string name, Type type)
    {
        // Under a RectTransform parent the child gets a RectTransform too, as UI objects do in
        // Unity.
        var child = new GameObject(name, parent is RectTransform ? new[] { typeof(RectTransform), type } : new[] { type });
        child.transform.SetParent(parent);
        // Returns the first component of the asked type on the new object.
        return child.components.First(type.IsInstanceOfType);
    }

    // What the inspector would link: each empty public field of a UI or engine type gets a child
    // object of that type, or the component of that type on the same object.
    static void Fill(Component owner)
    {
        // Only public fields that are still null are filled, so values set by hand earlier are
        // kept.
        foreach (var field in owner.GetType().GetFields().Where(f => f.GetValue(owner) == null))
        {
            var type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            // Sprites and component types are filled, except plain Transform.
            if (type != typeof(Sprite) && !typeof(Component).IsAssignableFrom(type) || type == typeof(Transform)) continue;
            // A Sprite becomes a new blank one named after the field, and a RectTransform is
            // always a new child. Any other type reuses a matching component on the owner's own
            // object, or else becomes a new child named after the field.
            object Make(string name) => type == typeof(Sprite) ? new Sprite { name = name }
                : type != typeof(RectTransform) && owner.gameObject.components.FirstOrDefault(type.IsInstanceOfType) is Component own ? own
                : Child(owner.transform, name, type);
            if (!field.FieldType.IsArray) field.SetValue(owner, Make(field.Name));
            else
            {
                // Arrays get three elements named after the field with 0, 1 and 2 appended, such
                // as skinSpriteArray0.
                var array = Array.CreateInstance(type, 3);
                for (int i = 0; i < 3; i++) array.SetValue(Make(field.Name + i), i);
                field.SetValue(owner, array);
            }
        }
    }
}
