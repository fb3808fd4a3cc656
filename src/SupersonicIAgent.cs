/*
 * Declares what an ad agent implements: lifecycle calls, age and gender targeting, and, for
 * rewarded video, interstitial and offerwall, an init taking a user id, a show call and an
 * availability check.
 */
using UnityEngine;

public interface SupersonicIAgent
{
    void start();

    void onResume();

    void onPause();

    void setAge(int age);

    void setGender(string gender);

    /****************************/
    /******** REWARDED VIDEO *********/
    /****************************/
    void initRewardedVideo(string userId);

    void showRewardedVideo();

    bool isRewardedVideoAvailable();

    /****************************/
    /******** INTERSTITIAL *********/
    /****************************/
    void initInterstitial(string userId);

    void showInterstitial();

    bool isInterstitialAdAvailalbe();

    /****************************/
    /******** OFFERWALL *********/
    /****************************/
    void initOfferwall(string userId);

    void showOfferwall();

    bool isOfferwallAvailable();

    void getOfferwallCredits();
}
