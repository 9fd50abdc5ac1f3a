/*
 * Builds in code the scenes that Engine loads by name. The loading scene holds the BundleManager
 * and a background. The main scene holds MainCanvas with one child per ScreenName except NotSet,
 * plus the managers and the popup prefabs. Each screen gets the View and ViewModel types named
 * after it, and its view goes through Prepare, Wire and Finish in that order: Prepare sets values
 * reflection can't guess, Wire fills every field still null with a named child object, and Finish
 * sizes or extends the children that Wire made.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace FourPics.Player
{
    /// <summary>
    /// The two scenes that the Unity project kept as files, made in code: the objects, their
    /// components and the fields that the editor would have wired.
    /// </summary>
    public static class Scenes
    {
        public static void Register()
        {
            // Must run before any scene is loaded; Host.Start calls it first.
            Engine.RegisterScene("loading", MakeLoading);
            Engine.RegisterScene("main", MakeMain);
        }

        private static void MakeLoading()
        {
            new GameObject("BundleManager").AddComponent<BundleManager>();
            var background = new GameObject("LoadingBackground");
            background.AddComponent<Image>();
            Wire(background.AddComponent<LoadingBackgroundBehaviour>());
        }

        private static void MakeMain()
        {
            var canvas = new GameObject("MainCanvas");
            // The same 1080 by 1920 size that Host gives the screen.
            Size(canvas, 1080, 1920);
            // Prefabs stay under an inactive holder, out of the frame loop, as assets do.
            var prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);

            foreach (ScreenName screenName in Enum.GetValues(typeof(ScreenName)))
            {
                if (screenName == ScreenName.NotSet)
                {
                    continue;
                }

                var screen = Child(canvas, screenName.ToString());
                // Types are found by name: screen Albums uses FourPics.AlbumsView and
                // FourPics.AlbumsViewModel.
                var view = screen.AddComponent(GameType(screenName + "View"));
                screen.AddComponent(GameType(screenName + "ViewModel"));
                // Prepare comes first because Wire skips fields that are already set, so Prepare's
                // values survive; Finish comes last because it uses children that Wire creates.
                Prepare(view, prefabs);
                Wire(view);
                Finish(view);
            }

            // NavigationManager gets the canvas that holds every screen.
            new GameObject("NavigationManager").AddComponent<NavigationManager>().MainCanvas = canvas;
            new GameObject("Initializer").AddComponent<Initializer>();
            new GameObject("PurchaseManager").AddComponent<PurchaseManager>();
            // Only these two popup prefabs are handed to PrefabContainer.
            new GameObject("PrefabContainer").AddComponent<PrefabContainer>().Prefabs = new[]
            {
                Prefab(prefabs, typeof(PurchasingPopup)),
                Prefab(prefabs, typeof(SuggestPackagePopup))
            };
        }

        /// <summary>
        /// What reflection can't know, set before the generic wiring: prefabs, arrays and the
        /// carousel.
        /// </summary>
        private static void Prepare(Component view, GameObject prefabs)
        {
            switch (view)
            {
                case AlbumsView albums:
                    albums.AlbumItemPrefab = Prefab(prefabs, typeof(AlbumItem));
                    // Hierarchy view, AlbumScroller, AlbumsContentGo; that one content object
                    // serves as both the scroller's Content and the view's AlbumsContentGo.
                    var scroller = Child(albums.gameObject, "AlbumScroller").AddComponent<AlbumScroller>();
                    albums.AlbumsContentGo = Child(scroller.gameObject, "AlbumsContentGo");
                    // Pivot at the lower-left corner; the content and the Node element share the
                    // 900 by 1000 size, and one element fills the screen.
                    Size(albums.AlbumsContentGo, 900, 1000).pivot = Vector2.zero;
                    scroller.Content = (RectTransform)albums.AlbumsContentGo.transform;
                    // Node sits under the inactive holder like the other prefabs.
                    scroller.ElementPrefab = Child(prefabs, "Node");
                    Size(scroller.ElementPrefab, 900, 1000);
                    scroller.ElementsOnScreenCount = 1;
                    albums.AlbumScroller = scroller;
                    break;
                case GameView game:
                    game.PhotoItemPrefab = Prefab(prefabs, typeof(PhotoItem));
                    break;
                case ShopView shop:
                    shop.ShopPackageItemPrefab = Prefab(prefabs, typeof(ShopPackageItem));
                    break;
                case SelectLanguageView selectLanguage:
                    selectLanguage.LanguageItemPrefab = Prefab(prefabs, typeof(LanguageItem));
                    break;
                case HintsView hints:
                    // One HintItem per HintType value, named HintItem plus the value's name and
                    // wired on its own, so HintItems follows the enum order.
                    var hintTypes = (HintType[])Enum.GetValues(typeof(HintType));
                    hints.HintItems = new HintItem[hintTypes.Length];
                    for (int i = 0; i < hintTypes.Length; i++)
                    {
                        hints.HintItems[i] = Child(hints.gameObject, "HintItem" + hintTypes[i]).AddComponent<HintItem>();
                        hints.HintItems[i].HintType = hintTypes[i];
                        Wire(hints.HintItems[i]);
                    }
                    break;
                case SettingsView settings:
                    // Localization keys for the sound and music toggle labels.
                    settings.SfxOnTextKey = "settings/sfx-on";
                    settings.SfxOffTextKey = "settings/sfx-off";
                    settings.MusicOnTextKey = "settings/music-on";
                    settings.MusicOffTextKey = "settings/music-off";
                    break;
            }
        }

        /// <summary>
        /// After the generic wiring: the sizes that the views measure and the watch-video buttons.
        /// </summary>
        private static void Finish(Component view)
        {
            switch (view)
            {
                case GameView game:
                    // PhotoListViewportGo and PhotoListGlg are children that Wire made in the
                    // generic pass.
                    Size(game.PhotoListViewportGo, 1000, 1400);
                    game.PhotoListGlg.spacing = new Vector2(20, 20);
                    break;
                case SelectLanguageView selectLanguage:
                    Size(selectLanguage.LanguageListContentGo, 1000, 1600);
                    selectLanguage.LanguageListGlg.spacing = new Vector2(20, 20);
                    selectLanguage.LanguageListGlg.cellSize = new Vector2(490, 200);
                    break;
                case HintsView:
                case ShopView:
                    // Hints and Shop get a new WatchVideoButton child, while LevelCompleted puts
                    // the button on the WatchAdButtonGo that Wire already made.
                    Wire(Child(view.gameObject, "WatchVideoButton").AddComponent<WatchVideoButton>());
                    break;
                case LevelCompletedView levelCompleted:
                    Wire(levelCompleted.WatchAdButtonGo.AddComponent<WatchVideoButton>());
                    break;
            }
        }

        /// <summary>
        /// Gives every empty field of an engine object type a child object of that type, named
        /// after the field, and a blank sprite to every empty sprite field.
        /// </summary>
        private static void Wire(Component component)
        {
            foreach (var field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                // Only fields declared in FourPics types are touched, so inherited engine fields
                // are skipped; a field that is already set, for instance by Prepare, is kept.
                if (field.DeclaringType.Namespace != "FourPics" || field.GetValue(component) != null)
                {
                    continue;
                }

                if (field.FieldType == typeof(Sprite))
                {
                    // An empty sprite that carries the field's name.
                    field.SetValue(component, new Sprite { name = field.Name });
                }
                else if (field.FieldType == typeof(GameObject))
                {
                    field.SetValue(component, Child(component.gameObject, field.Name));
                }
                else if (typeof(Component).IsAssignableFrom(field.FieldType))
                {
                    var child = Child(component.gameObject, field.Name);
                    // A RectTransform field gets the child's own transform rather than a second
                    // one; any other component type is added to the child.
                    var part = field.FieldType == typeof(RectTransform) ? child.transform : child.AddComponent(field.FieldType);
                    field.SetValue(component, part);
                    // Recursion fills the new part's own empty fields, building nested children as
                    // deep as the field types go.
                    Wire(part);
                }
            }
        }

        private static GameObject Prefab(GameObject holder, Type type)
        {
            // Named after the type, such as AlbumItem; the GameObject is returned, not the
            // component.
            var prefab = Child(holder, type.Name);
            Wire(prefab.AddComponent(type));
            return prefab;
        }

        private static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name);
            // Passing false keeps the child's local position, rotation and scale instead of
            // recomputing them from world space.
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        private static RectTransform Size(GameObject gameObject, float width, float height)
        {
            // The cast expects the object's transform to be a RectTransform; it is returned so
            // callers can set more on it, as with the album content's pivot.
            var rectTransform = (RectTransform)gameObject.transform;
            rectTransform.sizeDelta = new Vector2(width, height);
            return rectTransform;
        }

        /// <summary>
        /// Null when the FourPics namespace has no type of that name.
        /// </summary>
        private static Type GameType(string name) => typeof(Initializer).Assembly.GetType("FourPics." + name);
    }
}
