/*
 * Sells coin packages through Unity IAP and credits the coins when a purchase completes. Start
 * registers each package as a consumable under the same id for Google Play and the Apple App
 * Store, then starts initialization. OnInitialized keeps the store controller and copies localized
 * prices into the packages. BuyPackage stores the caller's callback and starts the purchase. The
 * store answers through ProcessPurchase, which adds coins and reports Purchased, or through
 * OnPurchaseFailed, which reports Cancelled or Error.
 */
using System;
using System.Collections.Generic;
using GameAnalyticsSDK;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Extension;

namespace FourPics
{
    public class PurchaseManager : PersistentSingleton<PurchaseManager>, IStoreListener
    {
        /// <summary>
        /// Fixed catalogue; Index drives per-package presentation in PurchasePackage, and
        /// FormattedPrice stays unset until the store initializes.
        /// </summary>
        private List<PurchasePackage> _packages = new List<PurchasePackage> {
            new PurchasePackage {
                Code = "stereotypo2.first",
                CoinsReward = 50,
                Index = 0
            },
            new PurchasePackage {
                Code = "stereotypo2.second",
                CoinsReward = 200,
                Index = 1
            },
            new PurchasePackage {
                Code = "stereotypo2.third",
                CoinsReward = 500,
                Index = 2
            },
            new PurchasePackage {
                Code = "stereotypo2.fourth",
                CoinsReward = 1500,
                Index = 3
            }
        };

        ConfigurationBuilder _configurationBuilder;
        IStoreController _storeController;
        bool _isInitialized;
        /// <summary>
        /// Callback from the latest BuyPackage call; a new call replaces it, and it is not cleared
        /// after use.
        /// </summary>
        Action<PurchaseStatus> _callbackAction;

        public void Start() {
            _configurationBuilder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            foreach (var package in _packages) {
                _configurationBuilder.AddProduct(package.Code, ProductType.Consumable, new IDs {
                    {package.Code, GooglePlay.Name},
                    {package.Code, AppleAppStore.Name}
                });
            }

            // Results arrive later through OnInitialized or OnInitializeFailed on this object.
            UnityPurchasing.Initialize(this, _configurationBuilder);
        }

        public PurchasePackage GetCheapestPackage() {
            PurchasePackage cheapestPackage = null;
            foreach (var package in _packages) {
                // Cheapest means the smallest CoinsReward, not the lowest price, and ties keep the
                // earlier package; with the list above this is the 50-coin package.
                if (cheapestPackage == null || cheapestPackage.CoinsReward > package.CoinsReward) {
                    cheapestPackage = package;
                }
            }
            return cheapestPackage;
        }

        private static object Locker = new object();

        public void BuyPackage(PurchasePackage package, Action<PurchaseStatus> callbackAction) {
            lock (Locker) {
                try {
                    // Before the store initializes, the caller gets Error at once and no purchase
                    // starts.
                    if (!_isInitialized) {
                        callbackAction(PurchaseStatus.Error);
                    } else {
                        _callbackAction = callbackAction;
                        // The outcome is reported later through ProcessPurchase or
                        // OnPurchaseFailed.
                        _storeController.InitiatePurchase(package.Code);
                    }
                } catch (Exception ex) {
                    // Any exception is logged to GameAnalytics and reported as Error instead of
                    // propagating.
                    GameAnalytics.NewErrorEvent(GAErrorSeverity.Error, $"Failed to BuyPackage: {ex}");
                    callbackAction(PurchaseStatus.Error);
                }
            }
        }

        public List<PurchasePackage> GetPackages() {
            return _packages;
        }

        /// <summary>
        /// Only logs the reason; _isInitialized stays false, so every BuyPackage call answers
        /// Error.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error) {
            GameAnalytics.NewErrorEvent(GAErrorSeverity.Error, $"Failed to initialize PurchaseManager: {error}");
        }

        public PurchasePackage GetPackage(string packageCode) {
            PurchasePackage package = null;
            foreach (var availablePackage in GetPackages()) {
                // Codes are matched ignoring case; the result is null when none matches.
                if (availablePackage.Code.Equals(packageCode, StringComparison.OrdinalIgnoreCase)) {
                    package = availablePackage;
                    break;
                }
            }
            return package;
        }

        /// <summary>
        /// Walks the packages in list order, moving to a larger reward while the current one does
        /// not cover lackingCoins. Example with 300 lacking: 50 moves to 200, 200 moves to 500, and
        /// 500 is kept. With 2000 lacking it ends at 1500, the largest.
        /// </summary>
        public PurchasePackage GetSuggestedPackage(int lackingCoins) {
            PurchasePackage suggestedPackage = null;
            foreach (var package in GetPackages()) {
                if (suggestedPackage == null) {
                    suggestedPackage = package;
                } else if (suggestedPackage.CoinsReward < lackingCoins &&
                           package.CoinsReward > suggestedPackage.CoinsReward) {
                    suggestedPackage = package;
                }
            }
            return suggestedPackage;
        }

        public void CompletePurchase(string packageCode) {
            var package = GetPackage(packageCode);
            
            var progress = ProgressManager.Instance.GetProgress();
            // The reward is added to the stored progress and saved at once.
            progress.Coins += package.CoinsReward;
            progress.Save();
            
            // Every completed purchase also disables ads.
            AdManager.Instance.DisableAds();

            ShopViewModel.Instance.Progress = progress;
            MediaManager.Instance.PlaySfx(Sfx.GoodEvent);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchaseEventArgs) {
            lock (Locker) {
                // Coins are credited before the callback runs; _callbackAction is null when no
                // BuyPackage call has been made since start.
                CompletePurchase(purchaseEventArgs.purchasedProduct.definition.id);

                if (_callbackAction != null) {
                    _callbackAction(PurchaseStatus.Purchased);
                }
                // Complete tells Unity IAP that the consumable has been handled, so it is not
                // delivered again.
                return PurchaseProcessingResult.Complete;
            }
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason) {
            if (_callbackAction != null) {
                // A user cancellation maps to Cancelled, and every other failure reason maps to
                // Error.
                _callbackAction(failureReason == PurchaseFailureReason.UserCancelled
                    ? PurchaseStatus.Cancelled
                    : PurchaseStatus.Error);
            }
        }

        public void OnInitialized(IStoreController storeController, IExtensionProvider extensionProvider) {
            lock (Locker) {
                _storeController = storeController;
                _isInitialized = true;
                 
                // Each store product is matched to the package with the same code, ignoring case,
                // to copy its localized price string.
                if (storeController != null && storeController.products != null && storeController.products.all != null) {
                    foreach (var product in storeController.products.all) {
                        foreach (var package in _packages) {
                            if (package.Code.Equals(product.definition.id, StringComparison.OrdinalIgnoreCase)) {
                                package.FormattedPrice = product.metadata.localizedPriceString;
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
