// The GDK kit that the scripts call: its save and load use one file for real; its store screen is
// a stand-in (billing is not rebuilt) that sells nothing.
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public static class GDK_SaveLoad
{
    static readonly XmlSerializer serializer = new XmlSerializer(typeof(SaveData));
    static string SavePath => Path.Combine(Application.persistentDataPath, "progress.xml");

    public static void SaveProgress()
    {
        using (FileStream file = File.Create(SavePath)) serializer.Serialize(file, SaveData.Instance);
    }

    public static SaveData LoadProgress()
    {
        if (!File.Exists(SavePath)) return new SaveData();
        using (FileStream file = File.OpenRead(SavePath)) return (SaveData)serializer.Deserialize(file);
    }
}

public class GDK_StoreManager
{
    public static GDK_StoreManager Instance = new GDK_StoreManager();
    public bool isOpen;

    public void OpenStore(bool value) => isOpen = true;
}
