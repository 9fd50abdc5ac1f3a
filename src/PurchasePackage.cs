/*
 * A coin package: store code, list position, coin reward and localized price, with presentation
 * values derived from Index and from the package itself.
 */
using UnityEngine;

namespace FourPics
{
    public class PurchasePackage
    {
        public string Code { get; set; }

        public int Index { get; set; }

        public int CoinsReward { get; set; }

        public string FormattedPrice { get; set; }

        public string GirlEmotion {
            get {
                string girlEmotion = string.Empty;
                // Indexes 0 to 3 each map to one emotion name; any other index gives an empty
                // string.
                switch (Index) {
                    case 0:
                        girlEmotion = "common";
                        break;
                    case 1:
                        girlEmotion = "happy";
                        break;
                    case 2:
                        girlEmotion = "surprised";
                        break;
                    case 3:
                        girlEmotion = "cunning";
                        break;
                }

                return girlEmotion;
            }
        }

        public Sprite Icon {
            // The sprite is looked up through ResourceManager on each read.
            get { return ResourceManager.Instance.GetPackageSprite(this); }
        }
    }
}
