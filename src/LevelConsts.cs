/*
 * Builds the level and map folder paths under the project's data path, using backslash separators.
 */
using UnityEngine;

public static class LevelConsts {


    public static readonly string LevelDir = Application.dataPath + "\\Game\\Res\\Levels";
    public static readonly string MapDir = Application.dataPath + "\\Game\\Res\\Maps";

}
