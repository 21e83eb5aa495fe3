/*
 * Locks or unlocks a selection button from a saved integer keyed by the GameObject's name. The
 * object named "Player1" is always unlocked. Any other object loads its value through
 * SaveGame.Load, using the current checkValue as the default. A value of 0 shows child 1 and
 * disables the Button; any other value hides child 1 and enables the Button. The same check runs
 * in Start, OnEnable and OnDisable, so a value saved elsewhere appears the next time the object is
 * shown or hidden.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BayatGames.SaveGameFree.Examples
{
    public class CheckUnlockPlayer : MonoBehaviour
    {
        /// <summary>
        /// Inspector value is the default whenever no save exists under the object's name.
        /// </summary>
        public int checkValue;

        private void Start()
        {
            if (gameObject.name == "Player1")
            {
                checkValue = 1;
                transform.GetChild(1).gameObject.SetActive(false);
                GetComponent<Button>().enabled = true;
            }
            else
            {
                // The object's name is the save key, so renaming an object in the scene makes it
                // read a different entry.
                checkValue = SaveGame.Load<int>(transform.gameObject.name, checkValue);
            }
            if (checkValue == 0)
            {
                transform.GetChild(1).gameObject.SetActive(true);
                GetComponent<Button>().enabled = false;
            }
            else
            {
                transform.GetChild(1).gameObject.SetActive(false);
                GetComponent<Button>().enabled = true;
            }
        }

        private void OnDisable()
        {
            if (gameObject.name == "Player1")
            {
                checkValue = 1;
                transform.GetChild(1).gameObject.SetActive(false);
                GetComponent<Button>().enabled = true;
            }
            else
            {
                checkValue = SaveGame.Load<int>(transform.gameObject.name, checkValue);
            }
            if (checkValue == 0)
            {
                transform.GetChild(1).gameObject.SetActive(true);
                GetComponent<Button>().enabled = false;
            }
            else
            {
                transform.GetChild(1).gameObject.SetActive(false);
                GetComponent<Button>().enabled = true;
            }
        }

        private void OnEnable()
        {
            if (gameObject.name == "Player1")
            {
                checkValue = 1;
                transform.GetChild(1).gameObject.SetActive(false);
                GetComponent<Button>().enabled = true;
            }
            else
            {
                checkValue = SaveGame.Load<int>(transform.gameObject.name, checkValue);
            }
            if (checkValue == 0)
            {
                transform.GetChild(1).gameObject.SetActive(true);
                GetComponent<Button>().enabled = false;
            }
            else
            {
                transform.GetChild(1).gameObject.SetActive(false);
                GetComponent<Button>().enabled = true;
            }
        }
    }
}
