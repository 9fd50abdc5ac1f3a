/*
 * Switches between screens that are children of MainCanvas, matched by object name to a ScreenName
 * value, and keeps a back stack of screens to return to. NavigateTo activates the first screen
 * without animation. When the target differs from the current screen, it slides the current one
 * off with DOTween; otherwise it only refreshes the current screen. IsBusy stays set for the whole
 * slide and blocks further navigation and Escape handling until the tween completes. Back reads
 * the top of the stack and navigates there in back direction, which pops that entry.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace FourPics
{
    public class NavigationManager : Singleton<NavigationManager>
    {
        /// <summary>
        /// Parent of all screens; navigation does nothing while it is missing or has no children.
        /// </summary>
        public GameObject MainCanvas;
        /// <summary>
        /// Back navigation moves the outgoing screen right by this many local units, and forward
        /// navigation moves it left.
        /// </summary>
        private const int _backDirectionDeltaX = 1000;
        private const int _forwardDirectionDeltaX = -1000;

        #region Properties

        /// <summary>
        /// Names of screens to go back to; the last element is the top.
        /// </summary>
        private List<ScreenName> _navigationStack = new List<ScreenName>();

        private object _locker = new object();

        /// <summary>
        /// True while a slide animation runs.
        /// </summary>
        public bool IsBusy { get; set; }

        /// <summary>
        /// View model of the screen shown now, set at the end of each NavigateTo call that passes
        /// its early checks.
        /// </summary>
        public IViewModel CurrentScreenViewModel;

        public ScreenName CurrentScreenName {
            get {
                var currentScreen = ScreenName.NotSet;
                if (CurrentScreenViewModel != null) {
                    currentScreen = CurrentScreenViewModel.ScreenName;
                }
                return currentScreen;
            }
        }

        /// <summary>
        /// Name reported by the view model of the top stack screen, or NotSet when the stack is
        /// empty or that screen or its view model cannot be found.
        /// </summary>
        public ScreenName PreviousScreenName {
            get {
                var previousScreenName = ScreenName.NotSet;
                if (_navigationStack != null &&
                    _navigationStack.Count > 0) {
                    var screen = GetScreenByName(_navigationStack[_navigationStack.Count - 1]);
                    if (screen != null) {
                        var viewModel = GetScreenViewModel(screen);
                        if (viewModel != null) {
                            previousScreenName = viewModel.ScreenName;
                        }
                    }
                }
                return previousScreenName;
            }
        }

        #endregion

        #region Monobehavior

        public void Update() {
            // Escape triggers the current screen's own back handling and is ignored while a slide
            // runs.
            if (Input.GetKeyUp(KeyCode.Escape) &&
                !IsBusy &&
                CurrentScreenViewModel != null) {
                CurrentScreenViewModel.HandleBack();
            }
        }

        #endregion

        #region Back direction

        /// <summary>
        /// With an empty back stack this falls back to the main menu, opened in forward direction.
        /// </summary>
        public void Back() {
            if (PreviousScreenName == ScreenName.NotSet) {
                NavigateTo(ScreenName.MainMenu);
            } else {
                NavigateTo(PreviousScreenName, true);
            }
        }

        #endregion

        public void To(ScreenName screenName, bool backDirection = false) {
            NavigateTo(screenName, backDirection);
        }

        #region Helper methods

        public IViewModel GetScreenViewModel(Transform targetScreen) {
            IViewModel viewModel = null;
            if (targetScreen != null) {
                viewModel = targetScreen.GetComponent<IViewModel>();
            }
            return viewModel;
        }

        /// <summary>
        /// Removes the top entry only when it matches screenName, and returns whether it did.
        /// </summary>
        private bool TryPopFromBackStack(ScreenName screenName) {
            bool result = false;
            if (_navigationStack.Count > 0 &&
                _navigationStack[_navigationStack.Count - 1] == screenName) {
                _navigationStack.RemoveAt(_navigationStack.Count - 1);
                result = true;
            }
            return result;
        }

        public void NavigateTo(ScreenName targetScreenName, bool backDirection = false) {
            lock (_locker) {
                if (IsBusy) {
                    return;
                }

                if (MainCanvas == null ||
                    MainCanvas.transform == null ||
                    MainCanvas.transform.childCount == 0) {
                    return;
                }

                // The banner is hidden for every target except the game screen.
                if (targetScreenName != ScreenName.Game) {
                    AdManager.Instance.SetBannerVisibility(false);
                }

                var targetScreenTransform = GetScreenByName(targetScreenName);
                var targetScreenViewModel = GetScreenViewModel(targetScreenTransform);

                if (CurrentScreenName == ScreenName.NotSet) {
                    // no current screen: just activate the target screen without any animation
                    targetScreenTransform.SetAsLastSibling();
                    // All other screens are deactivated, so only the target stays visible.
                    SetAllInactiveExcept(targetScreenName);
                    SetScreenActive(targetScreenTransform);
                    targetScreenViewModel.Refresh();
                } else if (CurrentScreenName != targetScreenName) {
                    // animation case
                    IsBusy = true;
                    var currentScreen = GetScreenByName(CurrentScreenName);

                    // Pushed before CurrentScreenViewModel is replaced below, so the stack records
                    // the screen being left. Forward moves away from screens with SaveInPrevious
                    // off leave no entry.
                    if (CurrentScreenViewModel.SaveInPrevious && !backDirection) {
                        _navigationStack.Add(CurrentScreenName);
                    }

                    // Example: going from MainMenu to Shop pushes MainMenu when its view model has
                    // SaveInPrevious set. Back then targets MainMenu in back direction, which pops
                    // it.
                    if (backDirection && PreviousScreenName == targetScreenName) {
                        TryPopFromBackStack(targetScreenName);
                    }

                    // Placed last among its siblings so the outgoing screen draws on top of the
                    // target while it slides away.
                    currentScreen.SetAsLastSibling();

                    // The target is shown and refreshed at the start of the 0.6 s slide; the old
                    // screen is hidden and IsBusy cleared only when the slide completes.
                    DOTween.Sequence()
                           .Insert(0, currentScreen.DOLocalMoveX(backDirection
                                                                     ? _backDirectionDeltaX
                                                                     : _forwardDirectionDeltaX,
                                                                 0.6f).SetEase(Ease.InQuad))
                           .InsertCallback(0, () => {
                               SetScreenActive(targetScreenTransform);
                               targetScreenViewModel.Refresh();
                           }).OnComplete(() => {
                               currentScreen.gameObject.SetActive(false);
                               IsBusy = false;
                           });
                } else {
                    // Refresh current screen VM
                    targetScreenViewModel.Refresh();
                }

                // Updated immediately, before the animation ends.
                CurrentScreenViewModel = GetScreenViewModel(targetScreenTransform);
            }
        }

        private void SetScreenActive(Transform screen) {
            screen.gameObject.SetActive(true);
            // Zero offsets make the rect match its anchors again, undoing any position left by an
            // earlier slide.
            screen.GetComponent<RectTransform>().offsetMin = Vector2.zero;
            screen.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        }

        /// <summary>
        /// Returns the first child whose name equals the enum name ignoring case, or null.
        /// </summary>
        private Transform GetScreenByName(ScreenName screenName) {
            Transform targetScreenTransform = null;
            for (int i = 0; i < MainCanvas.transform.childCount; i++) {
                var screen = MainCanvas.transform.GetChild(i);
                if (screen.name.Equals(screenName.ToString(), StringComparison.OrdinalIgnoreCase)) {
                    targetScreenTransform = screen;
                    break;
                }
            }
            return targetScreenTransform;
        }

        /// <summary>
        /// Names are compared the same way as in GetScreenByName.
        /// </summary>
        private void SetAllInactiveExcept(ScreenName screenName) {
            for (int i = 0; i < MainCanvas.transform.childCount; i++) {
                var screen = MainCanvas.transform.GetChild(i);
                if (!screen.name.Equals(screenName.ToString(), StringComparison.OrdinalIgnoreCase)) {
                    screen.gameObject.SetActive(false);
                }
            }
        }

        #endregion
    }
}
