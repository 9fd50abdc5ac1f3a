/*
 * Shows coin and level counters, the share panel and the hint cards. Each HintItem is bound to the
 * first hint whose type matches its own.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace FourPics
{
    public class HintsView : ViewBase<HintsView>
    {
        public Text LevelsSolvedText;
        public Text CoinsText;
        public HintItem[] HintItems;
        public GameObject ShareGamePanelGo;
        public Text ShareGameRewardText;

        //actions

        public void UpdateShare(bool hasShared)
        {
            ShareGamePanelGo.SetActive(!hasShared);
            // The share reward text is a fixed 30.
            ShareGameRewardText.text = 30.ToString();
        }

        public void UpdateProgress(Progress progress)
        {
            LevelsSolvedText.text = progress.SolvedTasks.ToString();
            CoinsText.text = progress.Coins.ToString();
        }

        public void UpdateHints(List<Hint> hints)
        {
            foreach (var hintItem in HintItems)
            {
                foreach (var hint in hints)
                {
                    // A card with no matching hint keeps its previous Hint and is not re-rendered.
                    if (hintItem.HintType == hint.Type)
                    {
                        hintItem.Hint = hint;
                        hintItem.UpdateRender();
                        break;
                    }
                }
            }

        }
    }
}
