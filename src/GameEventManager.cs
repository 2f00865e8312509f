/*
 * Provides one shared publish-subscribe hub: a lazily created singleton holds C# events, typed by
 * payload through the delegates declared here, together with public raiser methods that forward
 * one value or none. Code subscribes to an event on Instance with += and any caller of the
 * matching raiser reaches every current handler synchronously, in the order they were added. The
 * only state kept is the singleton and the handler lists, so no call order is required beyond
 * subscribing before the event is raised.
 */
using System.Collections.Generic;
using UnityEngine;
using Almevia;

/// <summary>
/// The game's event bus: screens and managers subscribe to the events, and each raiser invokes
/// the current subscribers of its event (nothing happens when there are none).
/// </summary>
public class GameEventManager
{
    /// <summary>
    /// Null until Instance is first read, then kept for the rest of the run since nothing resets
    /// it.
    /// </summary>
    private static GameEventManager mInstance;

    public static GameEventManager Instance
    {
        get
        {
            // The first read creates the bus and later reads return the same object, so everything
            // using Instance shares one set of handler lists. No constructor is declared, so the
            // compiler's public one exists; an object made with new elsewhere would have its own
            // empty events that Instance handlers never hear.
            if (mInstance == null)
            {
                mInstance = new GameEventManager();
            }
            return mInstance;
        }
    }

    /// <summary>
    /// One delegate per payload type; a handler must match that parameter type to be added to an
    /// event with +=.
    /// </summary>
    public delegate void GameEvent();
    public delegate void GameEventInt(int value);
    public delegate void GameEventLong(long value);
    public delegate void GameEventFloat(float value);
    public delegate void GameEventBool(bool value);
    public delegate void GameEventString(string value);
    public delegate void GameEventVector3(Vector3 value);
    /// <summary>
    /// The goal list is passed by reference, so every handler gets the same List object and a
    /// change one handler makes is seen by later handlers and by the raiser.
    /// </summary>
    public delegate void GameEventGoals(List<GoalDetail> value);

    /// <summary>
    /// Each event field is null until its first handler is added and null again once the last is
    /// removed with -=. Only this class can invoke an event, so outside code raises it through a
    /// method below.
    /// </summary>
    public event GameEventVector3 EventPointerDown;
    public event GameEventVector3 EventPointerUp;
    public event GameEventVector3 EventPointerEnter;
    public event GameEventInt LevelPressed;
    public event GameEventInt UpdateRemainingMoves;
    public event GameEventGoals InitializeObjectives;
    public event GameEventGoals UpdateObjectives;
    public event GameEventGoals ItemObjectivesUpdate;
    public event GameEventGoals CollectibleObjectivesUpdate;
    public event GameEventGoals CounterBlockerObjectivesUpdate;
    public event GameEventGoals StarsObjectivesUpdate;
    public event GameEventGoals ChickenEggObjectiveUpdate;
    /// <summary>
    /// Currency values travel as long, so the amount forwarded is not limited to int range.
    /// </summary>
    public event GameEventLong UpdateStarsCurrency;
    public event GameEventLong UpdateGoldCurrency;
    public event GameEventFloat EventSmokeChange;
    public event GameEvent EventFinishRecipie;
    public event GameEvent EventGoalBarFull;
    public event GameEventBool EventCompleateEnvtScene;
    public event GameEventBool EventRecipeHealthFilled;
    public event GameEvent EventChopAnimationComplete;
    public event GameEvent EventPieceFallCompleted;
    public event GameEvent EventBackAnimationFinish;
    public event GameEventBool EventCompleateCameraMove;
    public event GameEventBool EventCutSceneCompleate;
    public event GameEventInt RecipeServed;
    public event GameEventInt EventForcedTutorialClicked;
    public event GameEvent EventTutorialDialogAnimationCompleted;
    public event GameEventInt EventSimpleDialogueShown;
    public event GameEventInt EventOnSimpleDialogueClose;
    public event GameEvent EventLanguageChange;
    public event GameEventInt EventAchievementClaimed;
    public event GameEvent EventOfferPackShow;
    public event GameEvent EventTimerGiftSystemStarted;
    public event GameEventString EventPlayCityNameAnim;
    public event GameEvent EventServerTimeUpdated;
    public event GameEventString EventUpdateSpecialOfferTimer;
    public event GameEvent EventCompleateSpecialOfferTimer;
    public event GameEventString EventUpdateLocalStarterPackTimer;
    public event GameEvent EventCompleateLocalStarterPackTimer;
    public event GameEventString EventUpdateUnlimitedLivesTimer;
    public event GameEvent EventCompleteUnlimitedLivesTimer;
    public event GameEventString EventSetEnergyText;
    public event GameEventString EventSetEnergyTimerText;
    public event GameEventInt EventIncreaseEnergy;
    public event GameEvent EventReduceEnergySuccess;
    public event GameEventString SpecialEventSetEnergyText;
    public event GameEventString SpecialEventSetEnergyTimerText;
    public event GameEvent SpecialEventReduceEnergySuccess;
    public event GameEventString SpecialEventTimerText;
    public event GameEventString SpecialEventTimerTextWithDHM;
    public event GameEvent EventCompletedForSpecialEventTimer;
    public event GameEvent EventSubscriptionInitialized;
    public event GameEventBool EventSubscriptionActivated;
    public event GameEventString SubscriptionFreeTrialTimerLevelMap;
    public event GameEvent SubscriptionFreeTrialTimerFinished;
    public event GameEventBool SubscriptionInfoUIEnable;

    public void onEventPointerDown(Vector3 value)
    {
        // ?. reads the delegate once and calls that snapshot, so a handler that adds or removes
        // handlers while running changes only the next raise. If a handler throws, the ones after
        // it are skipped and the exception reaches this method's caller.
        EventPointerDown?.Invoke(value);
    }

    public void onEventPointerUp(Vector3 value)
    {
        EventPointerUp?.Invoke(value);
    }

    public void onEventPointerEnter(Vector3 value)
    {
        EventPointerEnter?.Invoke(value);
    }

    public void onLevelButtonPressed(int value)
    {
        LevelPressed?.Invoke(value);
    }

    public void onUpdateRemainingMoves(int value)
    {
        UpdateRemainingMoves?.Invoke(value);
    }

    /// <summary>
    /// Returns nothing, so the caller cannot tell whether any handler ran.
    /// </summary>
    public void onInitializeObjectives(List<GoalDetail> value)
    {
        InitializeObjectives?.Invoke(value);
    }

    public void onUpdateObjectives(List<GoalDetail> value)
    {
        UpdateObjectives?.Invoke(value);
    }

    public void onItemObjectivesUpdate(List<GoalDetail> value)
    {
        ItemObjectivesUpdate?.Invoke(value);
    }

    public void onCollectibleObjectivesUpdate(List<GoalDetail> value)
    {
        CollectibleObjectivesUpdate?.Invoke(value);
    }

    public void onCounterBlockerObjectivesUpdate(List<GoalDetail> value)
    {
        CounterBlockerObjectivesUpdate?.Invoke(value);
    }


    public void onStarsObjectivesUpdate(List<GoalDetail> value)
    {
        StarsObjectivesUpdate?.Invoke(value);
    }

    public void onChickenEggObjectiveUpdate(List<GoalDetail> value)
    {
        ChickenEggObjectiveUpdate?.Invoke(value);
    }

    /// <summary>
    /// Forwards the amount unchanged; nothing here clamps or checks it, so a negative value reaches
    /// handlers as given.
    /// </summary>
    public void onUpdateStarsCurrency(long value)
    {
        UpdateStarsCurrency?.Invoke(value);
    }

    public void onUpdateGoldCurrency(long value)
    {
        UpdateGoldCurrency?.Invoke(value);
    }

    public void onEventSmokeChange(float value)
    {
        EventSmokeChange?.Invoke(value);
    }

    /// <summary>
    /// Argument-free raisers only signal the event; handlers receive no data with it.
    /// </summary>
    public void onEventFinishRecipie()
    {
        EventFinishRecipie?.Invoke();
    }

    public void onEventGoalBarFull()
    {
        EventGoalBarFull?.Invoke();
    }

    public void onEventCompleateEnvtScene(bool value)
    {
        EventCompleateEnvtScene?.Invoke(value);
    }

    public void onEventRecipeHealthFilled(bool value)
    {
        EventRecipeHealthFilled?.Invoke(value);
    }

    public void onEventChopAnimationComplete()
    {
        EventChopAnimationComplete?.Invoke();
    }

    public void onEventPieceFallCompleted()
    {
        EventPieceFallCompleted?.Invoke();
    }


    public void onEventCompleateCameraMove(bool value)
    {
        EventCompleateCameraMove?.Invoke(value);
    }

    public void onEventCutSceneCompleate(bool value)
    {
        EventCutSceneCompleate?.Invoke(value);
    }

    /// <summary>
    /// Raiser names mix On and on prefixes; C# names are case-sensitive, so callers must use each
    /// one exactly as written.
    /// </summary>
    public void OnRecipeServed(int value)
    {
        RecipeServed?.Invoke(value);
    }


    public void onEventTutorialDialogAnimationCompleted()
    {
        EventTutorialDialogAnimationCompleted?.Invoke();
    }

    public void onEventForcedTutorialClicked(int value)
    {
        EventForcedTutorialClicked?.Invoke(value);
    }

    public void onSimpleDialogueShown(int value)
    {
        EventSimpleDialogueShown?.Invoke(value);
    }

    public void onSimpleDialogueClosed(int value)
    {
        EventOnSimpleDialogueClose?.Invoke(value);
    }

    public void OnEventLanguageChange()
    {
        EventLanguageChange?.Invoke();
    }

    /// <summary>
    /// The int is forwarded unchanged; the bus gives it no meaning of its own.
    /// </summary>
    public void onEventAchievementClaimed(int value)
    {
        EventAchievementClaimed?.Invoke(value);
    }

    public void onEventOfferPackShow()
    {
        EventOfferPackShow?.Invoke();
    }

    public void onEventTimerGiftSystemStarted()
    {
        EventTimerGiftSystemStarted?.Invoke();
    }

    /// <summary>
    /// String payloads, null included, pass through untouched, so handlers get exactly the text the
    /// caller built.
    /// </summary>
    public void OnEventPlayCityNameAnim(string value)
    {
        EventPlayCityNameAnim?.Invoke(value);
    }

    public void onEventServerTimeUpdated()
    {
        EventServerTimeUpdated?.Invoke();
    }

    /// <summary>
    /// Each timer pairs a text raiser called per update with a separate argument-free completion
    /// raiser; completion does not call the text handlers.
    /// </summary>
    public void onEventUpdateSpecialOfferTimer(string value)
    {
        EventUpdateSpecialOfferTimer?.Invoke(value);
    }

    public void onEventCompleateSpecialOfferTimer()
    {
        EventCompleateSpecialOfferTimer?.Invoke();
    }

    public void onEventUpdateLocalStarterPackTimer(string value)
    {
        EventUpdateLocalStarterPackTimer?.Invoke(value);
    }

    public void onEventCompleateLocalStarterPackTimer()
    {
        EventCompleateLocalStarterPackTimer?.Invoke();
    }

    public void OnEventUpdateUnlimitedLivesTimer(string value)
    {
        EventUpdateUnlimitedLivesTimer?.Invoke(value);
    }

    public void OnEventCompleteUnlimitedLivesTimer()
    {
        EventCompleteUnlimitedLivesTimer?.Invoke();
    }

    /// <summary>
    /// Regular energy and special-event energy use separate events, so raising one never reaches
    /// handlers of the other.
    /// </summary>
    public void OnEventSetEnergyText(string value)
    {
        EventSetEnergyText?.Invoke(value);
    }

    public void OnEventSetEnergyTimerText(string value)
    {
        EventSetEnergyTimerText?.Invoke(value);
    }

    public void OnEventIncreaseEnergy(int value)
    {
        EventIncreaseEnergy?.Invoke(value);
    }

    public void onEventReduceEnergySuccess()
    {
        EventReduceEnergySuccess?.Invoke();
    }

    public void OnSpecialEventSetEnergyText(string value)
    {
        SpecialEventSetEnergyText?.Invoke(value);
    }

    public void OnSpecialEventSetEnergyTimerText(string value)
    {
        SpecialEventSetEnergyTimerText?.Invoke(value);
    }

    public void OnSpecialEventReduceEnergySuccess()
    {
        SpecialEventReduceEnergySuccess?.Invoke();
    }

    public void OnSpecialEventTimerText(string value)
    {
        SpecialEventTimerText?.Invoke(value);
    }

    public void OnSpecialEventTimerTextWithDHM(string value)
    {
        SpecialEventTimerTextWithDHM?.Invoke(value);
    }

    public void OnEventCompletedForSpecialEventTimer()
    {
        EventCompletedForSpecialEventTimer?.Invoke();
    }





    public void onEventSubscriptionInitialized()
    {
        EventSubscriptionInitialized?.Invoke();
    }

    public void onEventSubscriptionActivated(bool value)
    {
        EventSubscriptionActivated?.Invoke(value);
    }

    public void onSubscriptionFreeTrialTimerLevelMap(string value)
    {
        SubscriptionFreeTrialTimerLevelMap?.Invoke(value);
    }

    public void onSubscriptionFreeTrialTimerFinished()
    {
        SubscriptionFreeTrialTimerFinished?.Invoke();
    }

    /// <summary>
    /// Forwards true and false to the same handlers, which decide what each value means.
    /// </summary>
    public void OnSubscriptionInfoUIEnable(bool value)
    {
        SubscriptionInfoUIEnable?.Invoke(value);
    }
}
