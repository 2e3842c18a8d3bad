/*
 * Shows a rewarded Unity Monetization placement when the attached button is clicked, and continues
 * the drive through DriveController only if the ad finished. Start finds the DriveController,
 * hooks up the button and initializes Monetization in test mode. Update keeps the button
 * interactable only while the placement is ready.
 */
using UnityEngine;
using UnityEngine.Monetization;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class UnityAdsButton : MonoBehaviour
{
    // Przycisk wyświetlający reklamę z nagrodą; po jej obejrzeniu gra jest kontynuowana.
    // Przycisk jest aktywny tylko wtedy, gdy reklama jest gotowa.

    public string placementId = "rewardedVideo";

    private Button adButton;

    private string gameId = "YOUR_GAME_ID";

    private DriveController driveController;

    private void Start()
    {
        driveController = GameObject.Find("DriveController").GetComponent<DriveController>();
        adButton = GetComponent<Button>();

        if(adButton)
        {
            adButton.onClick.AddListener(ShowAd);
        }

        if (Monetization.isSupported)
        {
            Monetization.Initialize(gameId, true);
        }
    }

    private void Update()
    {
        if (adButton)
        {
            // sprawdzenie czy reklama jest gotowa
            adButton.interactable = Monetization.IsReady(placementId);
        }
    }

    private void ShowAd()
    {
        ShowAdCallbacks callbacks = new ShowAdCallbacks();
        callbacks.finishCallback = HandleShowResult;

        // The as cast gives null for content that is not a show-ad placement, and Show would then
        // throw.
        ShowAdPlacementContent ad = Monetization.GetPlacementContent(placementId) as ShowAdPlacementContent;

        ad.Show(callbacks);
    }

    private void HandleShowResult(ShowResult result)
    {
        // Only a finished ad continues the game; skipped or failed results just log.
        if (result == ShowResult.Finished)
        {
            driveController.Continue();
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("The player skipped the video - DO NOT REWARD!");
        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
    }
}
