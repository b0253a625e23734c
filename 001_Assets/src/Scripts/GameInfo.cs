/*
 * Static fields through which the scene's scripts reach each other and share run state. For
 * example, SessionInProgress gates the bird, coin, shard and tutorial updates.
 */
using UnityEngine;

// Global game state shared by the scene's scripts.
public static class GameInfo
{
    public static bool SessionInProgress;
    public static bool RVRessurect;
    public static Transform PlayerT;
    public static float Coin_AnimTime;
    public static float Coin_PickUpDistance;
    public static Core_CoinControlSc CoinControl;
    public static Camera GuiCamera;
    public static Camera MainCamera;
    public static Transform CharT;
    public static Core_PoolSc Pool;
    public static Core_CharacterControllerSc PlayerSc;
    public static Core_CharacterSubSc PlayerSubSc;
    public static Menu_MainSc MainMenu;
    public static float Coin_BoostMagnet;
    /// <summary>
    /// When above zero, a runner overrunning a fork is turned right without dying or using its
    /// shield.
    /// </summary>
    public static float ForceRoads;
    public static bool Debug_DisplayRails;
    public static float TimeFlow = 1f;
    public static float TimeSlowMo;
    public static bool BtnBlock;
}
