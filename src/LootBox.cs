/*
 * Drives one loot-box slot's UI from the LootBoxManager entry that lootBoxId selects. On enable it
 * subscribes to the manager's static unlock event and calls Init, which picks the empty, Locked,
 * Unlocked or Claimed layout from the entry's type and state. A slot is unlocked either with keys,
 * which are deducted after the manager unlocks the entry, or through a rewarded or interstitial ad
 * that first records the slot in lootBoxAboutToUnlock. The manager's event then switches the
 * matching slot to the Unlocked layout. Claiming shows the Claimed layout for two seconds before
 * the slot returns to the empty layout.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

public class LootBox : MonoBehaviour
{
    [HideInInspector]
    public LootBoxManager.LOOT_BOX_TYPE lootBoxType = LootBoxManager.LOOT_BOX_TYPE.NONE;
    public Text timerText;
    public LootBoxManager.LOOT_BOX_ID lootBoxId;
    public Text costInKeys;
    /// <summary>
    /// Cached only when the Locked layout is shown, and zeroed by EraseLootBoxInfo; the key
    /// purchase compares against and deducts this value, not the manager's entry.
    /// </summary>
    int costInKeysInt;
    [HideInInspector]
    public LootBoxManager.LOOT_BOX_STATE state = LootBoxManager.LOOT_BOX_STATE.NONE;
    public GameObject unlockUsingVideoButton;
    public GameObject unlockUsingKeysButton;
    public GameObject claimButton;
    public Text emptySlotText;
    // Use this for initialization
    void OnEnable()
    {
        // Subscribing before Init lets an unlock raised while this slot is active reach it; the
        // matching unsubscribe in OnDisable stops the static event from calling a disabled slot.
        LootBoxManager.UnlockLootBoxNow += UnlockLootBoxNow;
        Init();
    }

    void OnDisable()
    {

        LootBoxManager.UnlockLootBoxNow -= UnlockLootBoxNow;
    }

    public void Init()
    {
        // The enum value indexes the manager's list directly, so LOOT_BOX_1 to LOOT_BOX_5 map to
        // entries 0 to 4.
        lootBoxType = LootBoxManager.instance.lootBoxes[(int)lootBoxId].lootBoxType;
        if (lootBoxType == LootBoxManager.LOOT_BOX_TYPE.NONE)
        {
            emptySlotText.gameObject.SetActive(true);
            LootBoxUI_Unassigned();

        }
        else
        {
            emptySlotText.gameObject.SetActive(false);
            // ASSIGNED and NONE states reach the final else and get the empty layout.
            if (LootBoxManager.instance.lootBoxes[(int)lootBoxId].lootBoxState == LootBoxManager.LOOT_BOX_STATE.LOCKED)
            {
                LootBoxInUI_Locked();
            }
            else if (LootBoxManager.instance.lootBoxes[(int)lootBoxId].lootBoxState == LootBoxManager.LOOT_BOX_STATE.UNLOCKED)
            {
                LootBoxInUI_Unlocked();
            }
            else if (LootBoxManager.instance.lootBoxes[(int)lootBoxId].lootBoxState == LootBoxManager.LOOT_BOX_STATE.CLAIMED)
            {
                LootBoxUI_Claimed();
            }
            else
                LootBoxUI_Unassigned();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Shows the raw remaining seconds each frame, e.g. 125 rather than 2:05; the manager
        // lowers this number once per second while the entry is LOCKED.
        timerText.text = LootBoxManager.instance.lootBoxes[(int)lootBoxId].unlockTimeInSeconds.ToString();
    }

    public void LootBox_UnlockWithKeysPressed()
    {
        // Needs at least as many keys as the cost; with fewer, nothing happens.
        if (GeneralManager.instance.GetTotalKeys() >= costInKeysInt)
        {
            // UnlockLootBox raises the unlock event, so this slot switches to the Unlocked layout
            // before the keys are taken; e.g. 12 keys and a cost of 5 leave 7.
            LootBoxManager.instance.UnlockLootBox(lootBoxId);
            GeneralManager.instance.SetTotalKeys(GeneralManager.instance.GetTotalKeys() - costInKeysInt);
        }
    }

    /// <summary>
    /// Unlike the other layout methods, this one leaves state unchanged; callers set it themselves
    /// where needed.
    /// </summary>
    public void LootBoxUI_Unassigned()
    {

            unlockUsingVideoButton.SetActive(false);
            unlockUsingKeysButton.SetActive(false);
            claimButton.SetActive(false);
            timerText.gameObject.SetActive(false);
            emptySlotText.gameObject.SetActive(true);
    }

    /// <summary>
    /// Looks the same as the empty layout but records CLAIMED.
    /// </summary>
    public void LootBoxUI_Claimed()
    {
        state = LootBoxManager.LOOT_BOX_STATE.CLAIMED;
        unlockUsingVideoButton.SetActive(false);
        unlockUsingKeysButton.SetActive(false);
        claimButton.SetActive(false);
        timerText.gameObject.SetActive(false);
        emptySlotText.gameObject.SetActive(true);
    }

    public void LootBoxInUI_Unlocked()
    {
        state = LootBoxManager.LOOT_BOX_STATE.UNLOCKED;
        unlockUsingVideoButton.SetActive(false);
        unlockUsingKeysButton.SetActive(false);
        claimButton.SetActive(true);
        timerText.gameObject.SetActive(false);
        emptySlotText.gameObject.SetActive(false);
    }

    public void LootBoxInUI_Locked()
    {
        state = LootBoxManager.LOOT_BOX_STATE.LOCKED;
        // The cost is read from the manager each time the Locked layout is shown.
        costInKeysInt = LootBoxManager.instance.lootBoxes[(int)lootBoxId].costInKeys;
        costInKeys.text = costInKeysInt + " Keys";
        unlockUsingVideoButton.SetActive(true);
        unlockUsingKeysButton.SetActive(true);
        claimButton.SetActive(false);
        timerText.gameObject.SetActive(true);
        emptySlotText.gameObject.SetActive(false);
    }

    public void LootBox_UnlockWithVideoPressed()
    {
        // A rewarded video is tried first and the interstitial second; with neither loaded, the
        // press is ignored. The slot id is stored before the ad is shown because the manager's
        // UnlockLootBoxAfterVideoWatched unlocks whatever id is stored there.
        if (AdMob.instance.IsRewardedVideoLoaded())
        {
            LootBoxManager.instance.lootBoxAboutToUnlock = lootBoxId;
            AdMob.instance.ShowRewardBasedVideo(AdMob.REWARD_TYPE.UNLOCK_LOOTBOX);
        }
        else if (AdMob.instance.IsInterstitialLoaded_ToRefillRewardedAds())
        {
            LootBoxManager.instance.lootBoxAboutToUnlock = lootBoxId;
            AdMob.instance.ShowInterstitial_ToRefillRewardedAds(AdMob.REWARD_TYPE.UNLOCK_LOOTBOX);
        }
        else
        {
            //do nothing
        }
    }

    /// <summary>
    /// Only this component's copy is cleared and the empty-slot text shown; buttons and the
    /// manager's entry are left as they are.
    /// </summary>
    public void EraseLootBoxInfo()
    {
        lootBoxType = LootBoxManager.LOOT_BOX_TYPE.NONE;
        costInKeysInt = 0;
        emptySlotText.gameObject.SetActive(true);
    }

    void UnlockLootBoxNow(object obj, EventArgs args)
    {
        // Every enabled slot receives every unlock event, so the id passed as the sender picks the
        // one slot to update.
        if (lootBoxId == (LootBoxManager.LOOT_BOX_ID)obj)
        {
            LootBoxInUI_Unlocked();
        }
    }

    public void ClaimButtonPressed()
    {
        state = LootBoxManager.LOOT_BOX_STATE.CLAIMED;
        LootBoxUI_Claimed();
        // The coroutine runs on this component, so disabling the slot before the two seconds pass
        // stops it.
        StartCoroutine(MakeStateUnAssigned());
    }

    IEnumerator MakeStateUnAssigned()
    {
        yield return new WaitForSeconds(2f);
        state = LootBoxManager.LOOT_BOX_STATE.NONE;
        LootBoxUI_Unassigned();
    }
}
