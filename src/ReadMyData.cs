/*
 * Loads one level from a text asset in Resources. It parses the asset as XML into the shared
 * MyGlobalValue.currentLevelData and copies the moves value, level value and parsed tile list into
 * static fields for other code to read.
 */
using UnityEngine;

public class ReadMyData : MonoBehaviour {

    public static int[] tiles;
    public static string levelTextNo;
    public static string levelMovesNo;

	void Start () 
    {
	
	}
	
	public static void LoadMyData(string levelName)
    {
          
        
        // The level data object is made once and then reused, so every caller holding that
        // reference sees each newly loaded level.
        if (MyGlobalValue.currentLevelData == null) 
        {
            MyGlobalValue.currentLevelData = new MyData();
        }

        MyData data = MyGlobalValue.currentLevelData;
        data.ResetData();

        // Resources.Load gives null when no asset has this name, and reading .text then throws, so
        // levelName must name a text asset in a Resources folder.
        TextAsset textAsset = (TextAsset)Resources.Load(levelName);
        myXmlReader xmlReader = new myXmlReader (textAsset.text);
        while (xmlReader.Read ()) {
            // Only opening tags are acted on, and any tag other than these three is skipped.
            if (xmlReader.isOpeningTag) {

                // you can use Switch here, too
                if (xmlReader.tagName == "Moves") {
                    data.targetMoves = xmlReader.content;
                    levelMovesNo = xmlReader.content;
                }
                else if (xmlReader.tagName == "Tiles") {
                    data.tileData = xmlReader.content;
                    // Tiles is a comma separated list of integers, e.g. "1,0,2" gives tiles = {1,
                    // 0, 2}; any non-numeric entry makes int.Parse throw.
                    string[] tileEntries = data.tileData.Split (',');
                    // tiles is only replaced when a Tiles tag is read, so a level without one
                    // leaves the earlier array in place.
                    tiles = new int[tileEntries.Length];
                    for (int i = 0; i < tileEntries.Length; i++) {
                        tiles[i] = int.Parse (tileEntries[i]);
                    }
                }
                else if (xmlReader.tagName == "Level") {
                    data.targetLevel = xmlReader.content;
                    levelTextNo=xmlReader.content;
                }
            }
        }
    }
}
