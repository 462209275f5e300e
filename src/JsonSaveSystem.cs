/*
 * Saves, loads and deletes objects as pretty-printed JsonUtility JSON stored as the name plus
 * .json under Application.dataPath. Load first creates a missing file from a new T, so an unknown
 * name yields defaults and leaves a file behind. Errors while reading or writing the stream are
 * logged and turned into false or default(T). Errors opening the file still propagate.
 */
using System;
using System.IO;
using UnityEngine;

public static class JsonSaveSystem {

    public static bool Save(object data, string fileName) {
        // FileMode.Create truncates any existing file, so a write that fails can leave it empty or
        // partial.
        using (var fileStream = new FileStream(GetDataPath(fileName), FileMode.Create))
        {
            try {
                using (var sw = new StreamWriter(fileStream))
                {
                    var json = JsonUtility.ToJson(data, true);
                    sw.Write(json);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError(e.StackTrace);

                return false;
            }
        }

        return true;
    }

    public static T Load<T>(string fileName) {
        if (!DoesDataExist(fileName))
        {
            // A missing file is created from a new T first, so the open below finds a file.
            Save(Activator.CreateInstance<T>(), fileName);
        }

        using (var fileStream = new FileStream(GetDataPath(fileName), FileMode.Open)) {
            try
            {
                using (var sr = new StreamReader(fileStream))
                {
                    var json = sr.ReadToEnd();
                        
                    // JsonUtility fills only the serializable fields present in the JSON; all
                    // other fields keep their defaults.
                    return JsonUtility.FromJson<T>(json);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
                Debug.LogError(e.StackTrace);

                return default(T);
            }
        }
    }

    public static bool Delete(string fileName) {
        try
        {
            // File.Delete does not throw when the file is absent, so this also returns true in
            // that case.
            File.Delete(GetDataPath(fileName));
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            Debug.LogError(e.StackTrace);

            return false;
        }

        return true;
    }

    public static bool DoesDataExist(string fileName) {
        return File.Exists(GetDataPath(fileName));
    }

    private static string GetDataPath(string fileName) {
        return Path.Combine( Application.dataPath, fileName + ".json");
    }
}
