/*
 * Drives a player-selection screen: it shows the stored score, swaps between the selection panel
 * and the gameplay and tap-to-start panels, and activates the one player object whose index equals
 * Preferences.PlayerNo. Buying deducts the price from the persisted score and records the purchase
 * through SaveGame, while picking a player stores its index and loads the GamePlay scene. A
 * looping scale tween on a skin indicator runs while the animate flag stays true, and
 * HidePanelPlayers clears that flag to stop it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using Facebook.Unity;

namespace BayatGames.SaveGameFree.Examples
{
    public class PlayersManager : MonoBehaviour
    {
        public GameObject[] players;
        public GameObject panelPlayers;
        public GameObject panelGamePlay;
        public GameObject panelTapToGo;
        public Text txtScore;
        public GameObject skinIndicator;

        public GameObject animateObject;

        bool animate = true;
        // Start is called before the first frame update
        void Start()
        {


            // Only the object at index PlayerNo is enabled; if PlayerNo matches no index, all of
            // them stay inactive.
            for (int a = 0; a < players.Length; a++)
            {
                if (a == Preferences.Instance.PlayerNo)
                {
                    players[a].SetActive(true);
                }
                else
                {
                    players[a].SetActive(false);
                }

            }


            txtScore.text = Preferences.Instance.Score.ToString();
            // 500 equals the lowest price handled in BuyPlayer, so the indicator pulses once the
            // first purchase is affordable.
            if (Preferences.Instance.Score >= 500)
                AnimateSkinIndicator();
        }
        void AnimateSkinIndicator()
        {
            skinIndicator.SetActive(true);
            // Each cycle shrinks to 0.9 over 0.1 s and grows back to 1 over 0.1 s, then calls
            // itself again; the flag is read only at the end of a cycle, so clearing it hides the
            // indicator within about 0.2 s.
            skinIndicator.transform.DOScale(0.9f, 0.1f).OnComplete(delegate
            {
                skinIndicator.transform.DOScale(1.00f, 0.1f).OnComplete(delegate
                {
                    if (animate)
                    {
                        AnimateSkinIndicator();
                    }
                    else
                    {
                        animate = false;
                        skinIndicator.SetActive(false);
                    }
                });
            });
        }
        public void ShowPanelPlayers()
        {

            txtScore.text = Preferences.Instance.Score.ToString();
         

            panelPlayers.SetActive(true);
            panelTapToGo.SetActive(false);
            panelGamePlay.SetActive(false);

            // All player objects are hidden while the selection panel is up; HidePanelPlayers
            // re-enables the chosen one.
            foreach (GameObject _obj in players)
            {
                _obj.SetActive(false);
            }
        }
        public void HidePanelPlayers()
        {
            panelPlayers.SetActive(false);
            panelTapToGo.SetActive(true);
            panelGamePlay.SetActive(true);
            players[Preferences.Instance.PlayerNo].SetActive(true);
            animate = false;
        }
        public void SelectPlayer(int playerNumber)
        {
            Preferences.Instance.PlayerNo = playerNumber;
            SceneManager.LoadScene("GamePlay");
        }
        public void BuyPlayer(int price)
        {
            if (price <= Preferences.Instance.Score)
            {

                // Each listed price unlocks one player by saving 1 under its key, e.g. a price of
                // 1000 writes Player3.
                switch (price)
                {
                    case 500:
                        SaveGame.Save<int>("Player2", 1);
                        break;
                    case 1000:
                        SaveGame.Save<int>("Player3", 1);
                        break;
                    case 1500:
                        SaveGame.Save<int>("Player4", 1);
                        break;
                    case 2000:
                        SaveGame.Save<int>("Player5", 1);
                        break;
                    case 2500:
                        SaveGame.Save<int>("Player6", 1);
                        break;
                }


                Preferences.Instance.Score -= price;
                txtScore.text = Preferences.Instance.Score.ToString();
                // Disabling then enabling the panel re-runs OnEnable on the components under it.
                panelPlayers.SetActive(false);
                panelPlayers.SetActive(true);
            }
            else
            {
                AnimateScoreIcon();
            }

        }
        void AnimateScoreIcon()
        {
            animateObject.transform.DOScale(1.2f, 0.5f).SetEase(Ease.Linear).OnComplete(delegate
            {
                animateObject.transform.DOScale(1, 0.5f).SetEase(Ease.Linear);
            });



        }

    }
}
