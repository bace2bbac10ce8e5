/*
 * Drives a mascot's chatter: it picks a dialog line for the current building from the game state,
 * has the MascottManager say it, then schedules the next line. SayBuilding and InvokeSay thereby
 * keep one pending timer looping. A stage change restarts a 5-second opening coroutine and brings
 * the mascot in from the side, and InstaSay cuts in with a chosen line. currentBuilding must be
 * set by Say or Opening before the first scheduled line.
 */
using System.Collections;
using ClickerCore;
using ClickerCore.Model;
using UnityEngine;
using Random = UnityEngine.Random;

public class MascottController : MonoBehaviour {
    public MascottController()
    {
        
    }

    private void Awake()
    {
        mascott = FindObjectOfType<MascottManager>();
        dialogsController = FindObjectOfType<DialogsController>();
    }

    private void Start()
    {
    }

    public void NextStage(Building building)
    {
        // Stopping coroutines first drops any opening still waiting from an earlier stage change.
        StopAllCoroutines();
        StartCoroutine(Opening(building));
        mascott.Stop();
        mascott.FromLeft();
    }

    public void PreviousStage(Building building)
    {
        StopAllCoroutines();
        StartCoroutine(Opening(building));
        mascott.Stop();
        mascott.FromRight();
    }

    public void MoveIn()
    {
        mascott.Stop();
        mascott.MoveIn();
    }

    public void Say(Building currentBuilding)
    {
        CancelInvoke();
        this.currentBuilding = currentBuilding;
        InvokeSay();
    }

    public void InstaSay(DialogType dialogType)
    {
        StopAllCoroutines();
        CancelInvoke();
        mascott.Say(dialogsController.Say(dialogType));
        InvokeSay();
    }

    /// <summary>
    /// The default 10 means a random delay of 8 to 15 whole seconds, since the integer Range
    /// excludes 16. Any other value is used as given, and an explicit 10 also gets the random
    /// delay.
    /// </summary>
    void InvokeSay(float time = 10.0f)
    {
        // Cancelling first leaves a single SayBuilding pending.
        CancelInvoke();
        if (time == 10.0f)
            Invoke("SayBuilding", Random.Range(8, 16));
        else
            Invoke("SayBuilding", time);
    }

    private IEnumerator Opening(Building building)
    {
        CancelInvoke();
        currentBuilding = building;
        yield return new WaitForSeconds(5);
        currentBuilding = building;
        // After the wait, a built general building gets its opening line; any other building falls
        // back to the usual choice.
        if (currentBuilding.Builded && currentBuilding.BuildingType == BuildingTypes.GENERAL)
        {
            string text = dialogsController.Say(DialogType.GeneralOpening);
            mascott.Say(text);
        }
        else
        {
            SayBuilding();   
        }
        InvokeSay();
    }

    private void SayBuilding()
    {
        DialogType dialogType = DialogType.None;

        // Live opponents take precedence over building type, and double coins overrides every
        // other choice. None leaves the mascot silent but still schedules the next try.
        if (!currentBuilding.Opponents.Destroyed)
        {
            if (GameController.GameState == GameState.FIGHT)
                dialogType = DialogType.Fighting;
            else
                dialogType = DialogType.Opponents;
        }
        else if (!currentBuilding.Builded)
            dialogType = DialogType.NotBuilded;
        else
        {
            switch (currentBuilding.BuildingType)
            {
                case BuildingTypes.GENERAL:
                    dialogType = DialogType.Tappers;
                    break;
                case BuildingTypes.SOLDIERS_RESEARCH:
                    dialogType = DialogType.Soldiers;
                    break;
                case BuildingTypes.GENERAL_RESEARCH:
                    dialogType = DialogType.Gym;
                    break;
                case BuildingTypes.ACHIEVEMENTS:
                    dialogType = DialogType.Achievements;
                    break;
                case BuildingTypes.BLESSED:
                    dialogType = DialogType.Fireman;
                    break;
                case BuildingTypes.PRESTIGE:
                    dialogType = DialogType.Townhall;
                    break;
            }
        }
        if (GameController.GameState == GameState.DOUBLE_COINS)
            dialogType = DialogType.DoubleCoins;

        if (dialogType != DialogType.None)
        {
            var text = dialogsController.Say(dialogType);
            mascott.Say(text);   
        }

        InvokeSay();
    }

    private MascottManager mascott;
    private Building currentBuilding;
    private DialogsController dialogsController;
}
