/*
 * Runs a horizontal, wrap-around carousel: the children of Content are elements, and prefab
 * instances called nodes carry them, one element parented to each node. Drags, inertia and snap
 * tweens all move every node through MoveScroll. A node that crosses one border jumps to the other
 * side, the element leaving view is detached, and the next one is attached and announced through
 * OnElementRevealed. _sortNodes and _sortElements record which node and which element sit in each
 * slot, and slot _centerIndex is the selection. InitFromChildrens must run before any movement,
 * since it builds these arrays and the borders.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

namespace FourPics
{
    public class InfinityScroller : UIBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
    {
        public delegate void ScrollChanged(int nextIndex);

        public delegate void ElementRevealed(int index);

        public GameObject ElementPrefab;
        public RectTransform Viewport;
        public RectTransform Content;
        public Scrollbar Scrollbar;

        [Header("Layout"), Tooltip("Количество элементов на экране"), Space]
        public int ElementsOnScreenCount = 5;

        [Tooltip("Ширина элемента")]
        public float ElementWidth = 250f;

        [Tooltip("Расстояние между элементами")]
        public float Spacing = 50f;

        [Header("Sensivity")]
        public float Sensivity = 1f;

        [Header("Snap"), Tooltip("Центрировать текущий выбранный элемент")]
        public bool SnapToCenter = true;

        [Tooltip("Длительность анимации перемещения к центру")]
        public float TransitionTime = .3f;

        [Tooltip("Тип анимации перемещения")]
        public Ease TransitionCurve = Ease.OutQuint;
        
        [Header("Inertia"), Tooltip("Перемещать скролл по инерции после того как пользователь отпустит палец")]
        public bool Inertia = true;
        [Tooltip("Коэффициент уменьшения скорости. При 0.5 скорость уменьшается в 2 раза каждую секунду"), Range(0f, 1f)]
        public float DecelerationRate = 0.135f;

        /// <summary>
        /// Raised with a node index from LateUpdate, MoveRight and MoveLeft, but with _centerIndex,
        /// a slot index, from InitFromChildrens and SetSelected.
        /// </summary>
        public event ScrollChanged OnScrollChanged;

        /// <summary>
        /// Raised with an element index each time an element is attached to a node, so listeners
        /// can refresh its contents.
        /// </summary>
        public event ElementRevealed OnElementRevealed;

        protected RectTransform _canvas;
        protected RectTransform _transform;
        /// <summary>
        /// Elements in the order of Content's children at InitFromChildrens; element indices used
        /// throughout refer to this array.
        /// </summary>
        protected RectTransform[] _elements;

        public RectTransform[] Elements {
            get {
                return _elements;
            }
        }

        // UNITY nodes
        // Внешние узлы равны (индекс в массиве шаблонов) + _centerIndex
        public RectTransform[] _nodes;
        // Массив для сортировки. Соответствия: t-key, value-node
        public int[] _sortElements;
        public int[] _sortNodes;
        /// <summary>
        /// The node index in the centre slot, not an element index; GetSelected resolves the
        /// element instead.
        /// </summary>
        public int SelectedIndex {
            get {
                return this._sortNodes[this._centerIndex];
            }
        }

        /// <summary>
        /// Units per frame applied by the next LateUpdate; it is not multiplied by the frame time.
        /// </summary>
        protected float _speed;
        /// <summary>
        /// Chooses which border MoveScroll tests, so it must match the sign of the delta being
        /// applied.
        /// </summary>
        protected ScrollDirection _dragDirection;
        protected bool _drag;
        protected bool _inertia;
        // расчетная ширина скроллера
        private float _leftBorder;
        private float _rightBorder;
        private int _centerIndex;
        /// <summary>
        /// The current MoveToCenter tween; a new drag, snap or SetSelected kills it first, so the
        /// new motion does not run alongside an old snap.
        /// </summary>
        private Tween _snapTween;

        protected override void Awake() {
            base.Awake();

            this._elements = new RectTransform[0];
            this._nodes = new RectTransform[0];
            this._transform = GetComponent<RectTransform>();
            this._canvas = this._transform.root.gameObject.GetComponent<RectTransform>();
        }

        protected override void Start() {
            base.Start();
        }

        /// <summary>
        /// SelectedIndex is read before moving, so OnScrollChanged is raised only when a wrap has
        /// changed the centre node.
        /// </summary>
        protected virtual void LateUpdate() {
            if (_drag || _inertia) {
                int selIndex = this.SelectedIndex;
                this.MoveScroll(_speed);

                if (_drag) {
                    // Each drag delta is applied once: OnDrag sets the speed and it is cleared
                    // after this frame, so a finger held still moves nothing.
                    _speed = 0f;
                }
                else if (_inertia) {
                    // Speed shrinks by DecelerationRate per second whatever the frame rate; at
                    // 0.135 and 16 ms, a speed of 40 drops to about 38.7.
                    _speed *= Mathf.Pow(this.DecelerationRate, Time.unscaledDeltaTime);
                    // Below one unit per frame, inertia ends and, with SnapToCenter, a tween
                    // aligns the centre node.
                    if (Mathf.Abs(_speed) < 1f) {
                        _speed = 0f;
                        _inertia = false;
                        if (this.SnapToCenter) {
                            this.MoveToCenter();
                        }
                    }
                }

                if (selIndex != this.SelectedIndex && this.OnScrollChanged != null) {
                    this.OnScrollChanged(this.SelectedIndex);
                }
            }
        }

        /// <summary>
        /// Moves every node by deltaX and wraps nodes that leave the strip; each wrap rotates both
        /// sort arrays so that slot order keeps following screen order.
        /// </summary>
        private void MoveScroll(float deltaX) {
            for (int i = 0; i < this._sortNodes.Length; i++) {
                RectTransform node = this._nodes[i];
                float targetPosX = node.anchoredPosition.x + deltaX;

                if (this._dragDirection == ScrollDirection.Left) {
                    // With W = 250, a left border of -650 and a right border of 1700, a node at
                    // -640 moved by -30 reaches -670, 20 past the border, and reappears at 1700 -
                    // 250 - 20 = 1430.
                    if (targetPosX < this._leftBorder) {
                        // смещение на элемент
                        float delta = _leftBorder - targetPosX;
                        targetPosX = this._rightBorder - this.ElementWidth - delta;
                        // отключаем последний элемент
                        this.DetachElement(this._sortElements[0]);
                        // смещаем индексы узлов и элементов
                        this.ShiftLeft(this._sortNodes);
                        this.ShiftLeft(this._sortElements);

                        // прикрепляем крайний элемент к last node
                        this.AttachElement(this._sortNodes[this._sortNodes.Length - 1], this._sortElements[this._sortNodes.Length - 1]);
                        // вызываем обновление крайнего элемента
                        if (this.OnElementRevealed != null) {
                            this.OnElementRevealed(this._sortElements[this._sortNodes.Length - 1]);
                        }
                    }
                }
                else if (this._dragDirection == ScrollDirection.Right) {
                    // With the same numbers, a node at 1440 moved by +20 reaches 1460, past 1700 -
                    // 250 = 1450; delta is 1460 - 1700 = -240, and it reappears at -650 + 250 -
                    // 240 = -640.
                    if (targetPosX > this._rightBorder - this.ElementWidth) {
                        // смещение на элемент
                        float delta = targetPosX - this._rightBorder;
                        targetPosX = this._leftBorder + this.ElementWidth + delta;
                        // отключаем последний элемент
                        this.DetachElement(this._sortElements[this._sortNodes.Length - 1]);
                        // смещаем индексы узлов и элементов
                        this.ShiftRight(this._sortNodes);
                        this.ShiftRight(this._sortElements);

                        // прикрепляем крайний элемент к first node
                        this.AttachElement(this._sortNodes[0], this._sortElements[0]);
                        // вызываем обновление крайнего элемента
                        if (this.OnElementRevealed != null) {
                            this.OnElementRevealed(this._sortElements[0]);
                        }
                    }
                }

                node.anchoredPosition = new Vector2(targetPosX, node.anchoredPosition.y);
            }

            this.UpdateScrollbar();
            this.UpdateView();
        }

        private void UpdateScrollbar() {
            if (this.Scrollbar != null) {
                // Progress is the centre element's index in element steps, plus the centre node's
                // offset from the content centre, over the full span: with 7 elements and steps of
                // 300, element 3 exactly centred gives 900 / 1800 = 0.5.
                int selectedIndex = this._sortElements[this._centerIndex];
                // value from 0 to 1
                float delta = this.Content.rect.center.x - this._nodes[this.SelectedIndex].anchoredPosition.x;
                float value = (this.ElementWidth + this.Spacing) * selectedIndex + delta;
                value /= (this.ElementWidth + this.Spacing) * Mathf.Max(1, this._elements.Length - 1);

                this.Scrollbar.value = Mathf.Clamp(value, 0, 1);
            }
        }

        public Tween MoveToCenter() {
            return this.MoveToCenter(this.SelectedIndex);
        }

        /// <summary>
        /// Searches _nodes, so the match runs against node transforms and the found index is a node
        /// index.
        /// </summary>
        public Tween MoveToCenter(Predicate<RectTransform> match) {
            int index = Array.FindIndex(this._nodes, match);

            if (index >= 0)
                return this.MoveToCenter(index);
            else {
                Debug.LogError("Scroll element not founded");
                return null;
            }
        }

        public Tween MoveToCenter(int nodeIndex) {
            // Stops inertia so LateUpdate does not keep pushing the scroll while the tween runs,
            // and an earlier snap so the two do not shift the nodes twice.
            this._inertia = false;
            if (_snapTween != null && _snapTween.IsPlaying())
                _snapTween.Kill();

            // Tweens a virtual x from the node's position to the content centre; each step passes
            // only the change since the last step to MoveScroll, so all nodes move together and
            // wrapping still works.
            float targetX = this.Content.rect.center.x;
            float currentX = this._nodes[nodeIndex].anchoredPosition.x;

            _snapTween = DOTween.To(
                () => currentX,
                value => {
                    // get shift delta in pixels
                    float delta = value - currentX;
                    // Direction follows the sign of each step, so MoveScroll tests the matching
                    // border.
                    _dragDirection = delta <= 0 ? ScrollDirection.Left : ScrollDirection.Right;
                    // move scroll for delta pixels
                    this.MoveScroll(delta);

                    currentX = value;
                },
                targetX,
                TransitionTime
            ).SetEase(TransitionCurve);

            return _snapTween;
        }

        /// <summary>
        /// Centres the next node, wrapping from the last to 0, and raises OnScrollChanged only when
        /// the tween completes; a killed tween raises nothing.
        /// </summary>
        public Tween MoveRight() {
            int nextIndex = this.SelectedIndex + 1;
            if (nextIndex > this._nodes.Length - 1)
                nextIndex = 0;

            return this.MoveToCenter(nextIndex).OnComplete(() => {
                if (this.OnScrollChanged != null)
                    this.OnScrollChanged(nextIndex);
            });
        }

        public Tween MoveLeft() {
            int previousIndex = this.SelectedIndex - 1;
            if (previousIndex < 0)
                previousIndex = this._nodes.Length - 1;

            return this.MoveToCenter(previousIndex).OnComplete(() => {
                if (this.OnScrollChanged != null)
                    this.OnScrollChanged(previousIndex);
            });
        }

        //IBeginDragHandler
        public void OnBeginDrag(PointerEventData eventData) {
            if (_snapTween != null && _snapTween.IsPlaying())
                _snapTween.Kill();

            this._drag = true;
        }

        //IDragHandler
        public void OnDrag(PointerEventData eventData) {
            // Converts screen pixels to canvas units: 30 px on a 1080 px screen with a 720-unit
            // canvas gives 20.
            float speed = this.ScreenToUiPos(eventData.delta.x);
            this._speed = speed * this.Sensivity;
            this._dragDirection = this._speed <= 0 ? ScrollDirection.Left : ScrollDirection.Right;

            this.UpdateView();
        }

        //IEndDragHandler
        public void OnEndDrag(PointerEventData eventData) {
            this._drag = false;

            if (this.Inertia) {
                // The final frame's delta becomes the starting inertia speed; LateUpdate then
                // decays it and snaps.
                float speed = this.ScreenToUiPos(eventData.delta.x);
                this._speed = speed * this.Sensivity;
                this._inertia = true;
            }
            else if (this.SnapToCenter) {
                this.MoveToCenter();
            }

            this.UpdateView();
        }

        public virtual void InitFromChildrens() {
            // With 5 on screen this gives ceil(2.5) = 3; with 3 children, the clamp below lowers
            // it to 2.
            this._centerIndex = Mathf.CeilToInt(this.ElementsOnScreenCount / 2f);
            int nodesCount = this._centerIndex * 2 + 1;
            // This replaces the computed 2 * half + 1, so the node count always equals the child
            // count and every element is attached at start; the centre slot stays within them.
            nodesCount = this.Content.childCount;
            this._centerIndex = Mathf.Min(this._centerIndex, nodesCount - 1);

            // prepare for safely copy elements
            this._elements = new RectTransform[this.Content.childCount];
            this._sortElements = new int[this.Content.childCount];
            this._nodes = new RectTransform[nodesCount];
            this._sortNodes = new int[nodesCount];

            // detects child content and setup node anchor
            for (int i = 0; i < this.Content.childCount; i++) {
                RectTransform node = this.Content.GetChild(i).GetComponent<RectTransform>();
                // detach
                node.anchorMin = new Vector2(.5f, 0);
                node.anchorMax = new Vector2(.5f, 0);
                node.gameObject.SetActive(false);

                this._elements[i] = node;
                // make sort
                this._sortElements[i] = i;
            }

            // create nodes
            for (int i = 0; i < nodesCount; i++) {
                // new inistance from prefab
                GameObject instance = GameObject.Instantiate(this.ElementPrefab);
                // ElementPrefab must carry a RectTransform; each instance becomes a node that
                // GetPosOfNode places one element step from its neighbour.
                this._nodes[i] = instance.GetComponent<RectTransform>();
                // set custom parent
                this._nodes[i].SetParent(Content);
                // setup pivot
                this._nodes[i].pivot = new Vector2(.5f, 0);
                // setup size
                this._nodes[i].sizeDelta = new Vector2(this.ElementWidth, Content.rect.height);
                // position calc
                this._nodes[i].anchoredPosition = new Vector2(this.GetPosOfNode(i), 0);

                // reset local scale
                this._nodes[i].transform.localScale = Vector3.one;
                
                // attach content elements in case of too small child count
                this.AttachElement(i, i);
                // make sort
                this._sortNodes[i] = i;

                // callback on attach (event call, not callback, yes)
                if (this.OnElementRevealed != null)
                    this.OnElementRevealed(i);
            }

            // setup scroll constraints
            this._leftBorder = this.GetPosOfNode(0) - this.ElementWidth;
            // The borders lie one element width before the first node and a spacing plus an
            // element width past the last; crossing either triggers a wrap in MoveScroll.
            this._rightBorder = this.GetPosOfNode(this._nodes.Length - 1) + this.Spacing + this.ElementWidth;

            if (this.OnScrollChanged != null)
                this.OnScrollChanged(this._centerIndex);

            if (this.Scrollbar != null) {
                // lenght / maxLenght
                float barSize = (ElementWidth + Spacing) / Scrollbar.GetComponent<RectTransform>().rect.width;
                // Mathf.Min caps the handle at 0.05 of the bar: steps of 300 on a 400-wide bar
                // give 0.75, shown as 0.05.
                this.Scrollbar.size = Mathf.Min(barSize, 0.05f);
            }
        }

        public void SetSelected(Predicate<RectTransform> match) {
            // Searches _elements, unlike MoveToCenter with a predicate, so the match and the index
            // refer to elements.
            int index = Array.FindIndex(this._elements, match);

            if (index >= 0)
                this.SetSelected(index);
            else
                Debug.LogError("Scroll element not founded");
        }

        /// <summary>
        /// Rebuilds the layout with no animation: all motion stops, nodes return to their start
        /// positions and elements are attached so that elementIndex lands in the centre slot.
        /// </summary>
        public void SetSelected(int elementIndex) {
            // break currect move
            if (_snapTween != null && _snapTween.IsPlaying())
                _snapTween.Kill();
            this._speed = 0f;
            this._drag = false;
            this._inertia = false;

            Debug.Log("Selected index: " + elementIndex);
            // calc start elemnt index
            int startIndex = elementIndex - this._centerIndex;
            // With 7 elements and centre slot 3, selecting 1 gives -2 + 7 = 5, so nodes 0 to 6
            // receive elements 5, 6, 0, 1, 2, 3, 4 and node 3 holds element 1. The wrap is applied
            // once, so elementIndex must lie within the element count.
            if (startIndex < 0) {
                startIndex += this._elements.Length;
            }

            // detach all
            for (int i = 0; i < this._nodes.Length; i++) {
                this.DetachElement(this._sortElements[i]);
            }

            // attach
            for (int i = 0; i < this._nodes.Length; i++) {
                int elIndex = startIndex + i;
                if (elIndex >= this._elements.Length) {
                    elIndex -= this._elements.Length;
                }

                this.AttachElement(i, elIndex);
                this._nodes[i].anchoredPosition = new Vector2(this.GetPosOfNode(i), 0);
                this._sortNodes[i] = i;

                // callback on attach (event call, not callback, yes)
                if (this.OnElementRevealed != null)
                    this.OnElementRevealed(elIndex);
            }

            // recalc sortElements
            int ind = startIndex;
            for (int i = 0; i < this._sortElements.Length; i++) {
                this._sortElements[i] = ind;
                ind++;
                if (ind == this._sortElements.Length) {
                    ind = 0;
                }
            }

            if (this.OnScrollChanged != null)
                this.OnScrollChanged(this._centerIndex);

            this.UpdateScrollbar();
        }

        /// <summary>
        /// Parents the element under the node at its origin and shows it; the node's own position
        /// then places it on screen.
        /// </summary>
        private void AttachElement(int nodeIndex, int elementIndex) {
            this._elements[elementIndex].gameObject.SetActive(true);
            this._elements[elementIndex].SetParent(this._nodes[nodeIndex]);
            this._elements[elementIndex].anchoredPosition = Vector2.zero;
        }

        private void DetachElement(int elementIndex) {
            this._elements[elementIndex].SetParent(this._transform);
            this._elements[elementIndex].gameObject.SetActive(false);
        }

        private float ScreenToUiPos(float x) {
            return (x / Screen.width) * this._canvas.rect.width;
        }

        /// <summary>
        /// Slot i sits (i - _centerIndex) element steps from the content's middle: with W 250,
        /// spacing 50, centre 3 and a 1000-wide content, node 0 is at -900 + 500 = -400.
        /// </summary>
        private float GetPosOfNode(int i) {
            int n = i - _centerIndex;
            
            float x = (this.ElementWidth + this.Spacing) * n + this.Content.rect.width / 2;
            return x;
        }

        /// <summary>
        /// Adds one to each index modulo the length, so [0, 1, 2] becomes [1, 2, 0]; ShiftRight
        /// subtracts one instead, giving [2, 0, 1].
        /// </summary>
        private void ShiftLeft(int[] array) {
            for (int i = 0; i < array.Length; i++) {
                array[i]++;

                if (array[i] == array.Length)
                    array[i] = 0;
            }
        }

        private void ShiftRight(int[] array) {
            for (int i = 0; i < array.Length; i++) {
                array[i]--;

                if (array[i] == -1)
                    array[i] = array.Length - 1;
            }
        }

        public T GetSelected<T>() where T : MonoBehaviour {
            return this._elements[this._sortElements[this._centerIndex]].gameObject.GetComponent<T>();
        }

        public T GetElementByIndex<T>(int index) where T : MonoBehaviour {
            return this._elements[index].gameObject.GetComponent<T>();
        }

        public GameObject GetGoByIndex(int index) {
            return this._elements[index].gameObject;
        }

        /// <summary>
        /// A hook for subclasses, called after every move and on drag events; it is empty here.
        /// </summary>
        public virtual void UpdateView() { }
    }
}
