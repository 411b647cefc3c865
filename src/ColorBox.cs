/*
 * Handles a click on a palette or item button by updating state on the ControllerGame singleton.
 * In color mode, ids 1–5 pick the matching color into currentColor, and the id is then passed to
 * ChangeColor. In any other ElementEnum mode, ids 1–4 act as items added through AddDaoJuList. Id
 * 3 (the hat) is accepted at any time, while ids 1, 2 and 4 are accepted only until HaveHat is
 * set, and VoiceContorller sounds acceptance or refusal. While FirstEnterGame is still 0, color 4
 * and the hat also call ClickBg.
 */
using UnityEngine;

public class ColorBox : MonoBehaviour {

    public ElementEnum ElementEnum = ElementEnum.Color;
    public int colorId = 1;

    void Start () {
		
	}

    public void ClickBtn()
    {
        if (ElementEnum == ElementEnum.Color)
        {           
            if (colorId == 1)
            {
                ControllerGame.Instence.currentColor = ControllerGame.Instence.color_1;
            }
            else if (colorId == 2)
            {
                ControllerGame.Instence.currentColor = ControllerGame.Instence.color_2;
            }
            else if (colorId == 3)
            {
                ControllerGame.Instence.currentColor = ControllerGame.Instence.color_3;
            }
            else if (colorId == 4)
            {
                ControllerGame.Instence.currentColor = ControllerGame.Instence.color_4;
                //首次玩游戏需要提示一下,所以需要点击下背景
                if (PlayerAccountDB.FirstEnterGame == 0)
                {
                    ControllerGame.Instence.ClickBg();
                }
            }
            else if (colorId == 5)
            {
                ControllerGame.Instence.currentColor = ControllerGame.Instence.color_5;
            }
            // Runs for every id in color mode; for an id outside 1–5, currentColor keeps its
            // earlier value but ChangeColor still receives the id.
            ControllerGame.Instence.ChangeColor(colorId);
        }
        else
        {
            if (colorId == 3)//头饰
            {
                ControllerGame.Instence.HaveHat = true;
                ControllerGame.Instence.AddDaoJuList(colorId);
                //首次玩游戏需要提示一下
                if (PlayerAccountDB.FirstEnterGame == 0)
                {
                    ControllerGame.Instence.ClickBg();
                }
                //在游戏共享上下文
                if (VoiceContorller.Instence != null)
                {
                    VoiceContorller.Instence.PlayCanUse();
                }
            }
            else
            {
                // Once the hat is held, ids 1, 2 and 4 are refused: only the refusal sound plays,
                // and no flag or item is added.
                if (!ControllerGame.Instence.HaveHat)
                {
                    //在游戏共享上下文
                    if (VoiceContorller.Instence != null)
                    {
                        VoiceContorller.Instence.PlayCanUse();
                    }
                    // Id 5 or any other id falls through all the branches below: the acceptance
                    // sound has already played, yet no flag is set and nothing is added.
                    if (colorId == 1)
                    {
                        ControllerGame.Instence.haveLeft = true;
                        ControllerGame.Instence.AddDaoJuList(colorId);
                    }
                    else if (colorId == 2)
                    {
                        ControllerGame.Instence.HaveRight = true;
                        ControllerGame.Instence.AddDaoJuList(colorId);
                    }
                    else if(colorId == 4)
                    {
                        ControllerGame.Instence.haveMap = true;
                        ControllerGame.Instence.AddDaoJuList(colorId);
                    }
                }
                else
                {
                    //在游戏共享上下文
                    if (VoiceContorller.Instence != null)
                    {
                        VoiceContorller.Instence.PlayNotCanUse();
                    }
                }
            }
        }
    }
}
