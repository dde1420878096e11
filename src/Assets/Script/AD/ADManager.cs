namespace Assets.Script.AD
{
    /// <summary>
    /// Ad placement ids. The real Yomob scene id was never part of the source; this is a
    /// placeholder passed to TGSDK.CouldShowAd/ShowAd.
    /// </summary>
    public static class ADManager
    {
        public const string YomobScene_GameOver_ID = "GameOver";
    }
}
