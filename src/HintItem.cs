/*
 * Shows one hint's price and hides the item when the hint is hidden; Use passes that hint to
 * HintsViewModel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace FourPics
{
    public class HintItem : MonoBehaviour 
    {
        public Hint Hint { get; set; }

        public HintType HintType;

        public Text HintValue;

        public void UpdateRender()
        {
            HintValue.text = Hint.Price.ToString();
            gameObject.SetActive(!Hint.IsHidden);
        }

        public void Use()
        {
            HintsViewModel.Instance.UseHint(Hint);
		}
    }
}
