/// <summary>
/// The keys of the save data.
/// </summary>
public enum ItemKeys
{
    /// <summary>
    /// These names are the save file's keys and set the order it is written in. Renaming one leaves
    /// its old line unread, so the value goes back to its default.
    /// </summary>
    runTime, userdata, isRate, currentUser, isMusic, isVibrat, isMph, gameVisualAngle,
    isUpdateDisplay, updateDisplayTime, currentMotor, currentRoad, playTime, carUpdateLevel,
    isCar1Unlocked, isCar2Unlocked, isCar3Unlocked, isCar4Unlocked,
    isRoad1Unlocked, isRoad2Unlocked, isRoad3Unlocked,
    carLock, roadLock, gemAmount, giftGemAmount, nitroAmount, giftNitroAmount,
    rocketAmount, giftRocketAmount, giftTime, isGiftUsed
}
