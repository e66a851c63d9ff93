[System.Serializable]
public class SaveData
{
    // Loaded once, from the save file when there is one.
    public static SaveData Instance = GDK_SaveLoad.LoadProgress();
    public string PlayerName = string.Empty;
}
