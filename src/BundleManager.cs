/*
 * Loads the game's asset bundles from StreamingAssets and then switches to the main scene. When it
 * starts in any scene other than the one named by _mainSceneName (compared ignoring case), Start
 * runs a coroutine. The coroutine loads the UI bundle, the photos bundle and the scene bundle one
 * after another and keeps each in a public property. It then initializes ads and loads the first
 * scene in the scene bundle. BundlePicker chooses the UI and photos variants once from the screen
 * size and they are cached; they set both the bundle file names and GetPhotoSize.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace FourPics
{
    public class BundleManager : PersistentSingleton<BundleManager>
    {
        private const string _mainSceneName = "main";
        private const string _uiBundleFileNameFormat = "ui.{0}";
        private const string _photosBundleFileNameFormat = "photos.{0}";

        #region Properties

        #region Asset bundles

        public AssetBundle SceneBundle { get; set; }

        public AssetBundle UIBundle { get; set; }

        public AssetBundle PhotosBundle { get; set; }

        #endregion

        /// <summary>
        /// Side length used for photos: 128 for the LD photos variant, 256 for any other variant.
        /// </summary>
        public float GetPhotoSize() {
            return PhotosBundleVariant == BundleVariant.LD
                ? 128f
                : 256f;
        }

        #region Bundle variants

        /// <summary>
        /// Null until UIBundleVariant is first read; the picker's result is then cached, so later
        /// resolution changes do not switch variants.
        /// </summary>
        private BundleVariant? _uiBundleVariant;

        public BundleVariant UIBundleVariant {
            get {
                if (!_uiBundleVariant.HasValue) {
                    _uiBundleVariant = BundlePicker.GetSuitableUIBundleVariantForCurrentResolution();
                }
                return _uiBundleVariant.Value;
            }
        }

        /// <summary>
        /// Cached on first read in the same way as _uiBundleVariant.
        /// </summary>
        private BundleVariant? _photosBundleVariant;

        public BundleVariant PhotosBundleVariant {
            get {
                if (!_photosBundleVariant.HasValue) {
                    _photosBundleVariant = BundlePicker.GetSuitablePhotosBundleVariantForCurrentResolution();
                }
                return _photosBundleVariant.Value;
            }
        }

        #endregion

        #endregion

        #region Monobehaviour callbacks

        private void Start() {
            // When the active scene is already the main one, nothing is loaded here.
            if (!SceneManager.GetActiveScene().name.Equals(_mainSceneName, StringComparison.OrdinalIgnoreCase)) {
                StartCoroutine(LoadNewScene());
            }
        }

        #endregion

        #region Format requests

        private AssetBundleCreateRequest LoadUIBundle() {
            // The file name comes from the lower-cased variant, e.g. MD gives "ui.md".
            var bundleFileName = string.Format(_uiBundleFileNameFormat,
                                               UIBundleVariant.ToString().ToLowerInvariant());
            return LoadBundle(bundleFileName);
        }

        private AssetBundleCreateRequest LoadPhotosBundle() {
            var bundleFileName = string.Format(_photosBundleFileNameFormat,
                                               PhotosBundleVariant.ToString().ToLowerInvariant());
            return LoadBundle(bundleFileName);
        }

        private AssetBundleCreateRequest LoadBundle(string bundleFileName) {
            Debug.LogFormat("Loading bundle from path: {0}", bundleFileName);

            // Bundles are read from the StreamingAssets folder; the load is asynchronous and the
            // caller yields the returned request.
            var path = Path.Combine(Application.streamingAssetsPath, bundleFileName);
            return AssetBundle.LoadFromFileAsync(path);
        }

        #endregion

        #region Load new scene

        /// <summary>
        /// The scene name itself is the bundle file name, with no variant suffix.
        /// </summary>
        private AssetBundleCreateRequest LoadSceneBundleAsync(string sceneName) {
            var path = Path.Combine(Application.streamingAssetsPath, sceneName);
            return AssetBundle.LoadFromFileAsync(path);
        }

        /// <summary>
        /// Each request is yielded before the next one starts, so the bundles load strictly in
        /// sequence and every bundle property is set before the scene loads.
        /// </summary>
        private IEnumerator LoadNewScene() {
            var uiBundleRequest = LoadUIBundle();
            yield return uiBundleRequest;

            UIBundle = uiBundleRequest.assetBundle;

            var photosBundleRequest = LoadPhotosBundle();
            yield return photosBundleRequest;

            PhotosBundle = photosBundleRequest.assetBundle;

            var sceneBundleRequest = LoadSceneBundleAsync(_mainSceneName);
            yield return sceneBundleRequest;

            SceneBundle = sceneBundleRequest.assetBundle;

            // The scene bundle must hold at least one scene; the first path it lists is the one
            // loaded.
            var scenePath = SceneBundle.GetAllScenePaths()[0];

            // Ads are initialized after all bundles have loaded and just before the scene switch.
            AdManager.Instance.Initialize();

            var scene = SceneManager.LoadSceneAsync(scenePath);
            // The coroutine ends only after the scene load reports done.
            yield return new WaitUntil(() => scene.isDone);
        }

        #endregion
    }
}
