/*
 * Lists the game's modes, held in GameController's static GameState, and the dialog types
 * DialogsController picks lines by.
 */
namespace ClickerCore.Model
{
    public enum GameState
    {
        NORMAL,
        FIGHT,
        DOUBLE_COINS
    }

    public enum DialogType
    {
        None,
        GeneralOpening,
        Opponents,
        Fighting,
        NotBuilded,
        Tappers,
        Soldiers,
        Gym,
        Achievements,
        Fireman,
        Townhall,
        DoubleCoins
    }
}
