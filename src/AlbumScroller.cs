/*
 * Styles a horizontally scrolling album carousel by distance from its centre. Each element is
 * scaled down, moved along y and darkened in proportion to its node's distance from the content
 * centre. Siblings are then reordered so that the selected node is drawn on top. InitFromChildrens
 * must run before UpdateView, because it sets the half-width that every distance is divided by.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FourPics
{
    public class AlbumScroller : InfinityScroller
    {
        private float _maxDelta;

        //params

        public float MinScale = 0.5f;
        public bool ShadowBackElements = true;
        public float MinShadowColor = 50f;

        //methods

        public override void InitFromChildrens()
        {
            base.InitFromChildrens();

            // Half the content width is the distance at which an element reaches its smallest
            // size, its lowest offset and its darkest shade.
            _maxDelta = Content.rect.width / 2f;

            UpdateView();
        }

        public override void UpdateView()
        {
            for (int i = 0; i < _nodes.Length; i++)
            {
                var node = _nodes[_sortNodes[i]];
                var element = _elements[_sortElements[i]];
                float deltaX = Mathf.Abs(node.anchoredPosition.x - Content.rect.center.x);
                // Mathf.Lerp clamps t to 0..1. For example, with a width of 800 the half-width is
                // 400, so a node 200 from the centre gives 0.5, a scale of 0.75 when MinScale is
                // 0.5, and a grey level of 152 when MinShadowColor is 50.
                var deltaXn = deltaX / _maxDelta;
                var scale = Mathf.Lerp(1, MinScale, deltaXn);
                var newY = Mathf.Lerp(0, Content.rect.height - element.rect.height * MinScale, deltaXn);

                if (ShadowBackElements)
                {
                    byte newV = (byte)Mathf.Lerp(255f, MinShadowColor, deltaXn);
                    var colorizeImage = element.GetComponent<Image>();
                    if (colorizeImage != null)
                    {
                        colorizeImage.color = new Color32(newV, newV, newV, 255);
                    }
                }

                element.anchoredPosition = new Vector2(element.anchoredPosition.x, newY);
                element.transform.localScale = new Vector3(scale, scale, 1);
            }

            // This pass walks from the end of the sorted order back to the selected node, raising
            // each one to last sibling. Nodes on that side nearer the selection therefore end up
            // drawn above the farther ones.
            for (int i = _sortNodes.Length - 1; i >= 0; i--)
            {
                _nodes[_sortNodes[i]].SetAsLastSibling();

                if (_sortNodes[i] == SelectedIndex)
                {
                    break;
                }
            }

            // The same raising is done from the start of the sorted order up to the selection, so
            // those nodes land above the ones placed by the first pass.
            for (int i = 0; i < _sortNodes.Length; i++)
            {
                _nodes[_sortNodes[i]].SetAsLastSibling();

                if (_sortNodes[i] == SelectedIndex)
                {
                    break;
                }
            }

            // Raising the selected node once more keeps it drawn in front of everything else.
            _nodes[SelectedIndex].SetAsLastSibling();
        }
    }
}
