/*
 * Keeps player progress and options in one object that survives scene loads and is reached through
 * a static reference. Start resets a few fields, writes a PlayerPrefs default, then calls load.
 * load reads a binary save file from the persistent data path into a private snapshot class and
 * copies it onto the public fields. save does the reverse and runs when the application quits.
 * Deserialization goes through a binder that accepts only primitives, strings, decimal, DateTime,
 * arrays of accepted types, types from this assembly, and System.Collections.Generic types whose
 * type arguments are all accepted.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.IO;
using System;
using UnityEngine;

public class PlayerData : MonoBehaviour
{
    /// <summary>
    /// Null until this object's Start runs, so readers such as playerManager check it before use.
    /// </summary>
    public static PlayerData persistentData;
    public string nextScene;
    public int SRLaps = 5;
    public int SRDiff = 5;
    public bool flagLM;
    public bool flagMSGC;
    public int earnedCoins;
    public bool IsSingleRace;
    public bool IsQualifying;
    public string playerName;
    public careerLeague league;
    /// <summary>
    /// Also restored to 0.5 by load when no save file exists.
    /// </summary>
    public float optMusic = 0.5f;
    public string teamName;
    public int Rating;
    public float tuPower;
    public float tuBrakes;
    public float tuHandle;
    public int teamMoney;
    public int coins;
    public List<string> uCars;
    public List<string> uTracks;

    public List<careerTeam> srGrid;
    public string srPlayerCar;
    public bool optDmg;
    public bool optDust;
    public bool OptionSingleRaceQualifying = true;

    public int adCount;
    public int loadCount;

    public float menuAS;
    public float menuLC;

    /// <summary>
    /// Snapshot of just the fields that persist; the others, such as Rating, earnedCoins and the
    /// single-race settings, are not written to the file.
    /// </summary>
    [Serializable]
    class PlayerSave
    {
        public careerLeague svdLeague;
        public string svdPlayerName;
        public float svdTuPower;
        public float svdTuBrakes;
        public float svdTuHandle;
        public int svdTeamMoney;
        public int svdCoins;
        public List<string> svdUCars;
        public List<string> svdUTracks;
        public float svdOptMusic;
        public bool svdOptDust;
        public bool svdOptDmg;
    }

    /// <summary>
    /// Resolves every type named in the save stream and throws SerializationException for any type
    /// it cannot find or does not accept, which aborts the Deserialize call in load.
    /// </summary>
    sealed class SaveBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type))
            {
                throw new SerializationException("Unexpected type in save file: " + typeName);
            }
            return type;
        }

        /// <summary>
        /// Recursive check. For example, List&lt;string&gt; passes because it is a generic from
        /// System.Collections.Generic in List&lt;&gt;'s assembly and string passes, while an array
        /// passes only if its element type does.
        /// </summary>
        static bool IsAllowed(Type type)
        {
            if (type.IsArray)
            {
                return IsAllowed(type.GetElementType());
            }
            if (type.IsPrimitive || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime))
            {
                return true;
            }
            // Accepts every type compiled into the game's own assembly, which covers careerLeague
            // inside the snapshot.
            if (type.Assembly == typeof(PlayerData).Assembly)
            {
                return true;
            }
            if (type.IsGenericType && type.Namespace == "System.Collections.Generic" && type.Assembly == typeof(List<>).Assembly)
            {
                foreach (Type argument in type.GetGenericArguments())
                {
                    if (!IsAllowed(argument))
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }
    }

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // The names and lists are reset before load, so both lists are non-empty objects when
        // load's Count checks run, even if no file exists.
        persistentData = this;
        SRDiff = 5;
        Rating = 0;

        playerName = "Player";
        uCars = new List<string>();
        uTracks = new List<string>();

        // Writes the default only when the key is absent, so a control type the player already
        // chose is kept.
        if (!PlayerPrefs.HasKey("MobileControlType"))
        {
            PlayerPrefs.SetString("MobileControlType", "Touch");
        }
        load();
        menuAS = 1;
        menuLC = 2;
    }
    private void OnApplicationQuit()
    {
        // Progress reaches disk only when save is called, as here on quit.
        save();
    }

    public void save()
    {
        //save
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create truncates any existing save, so each save replaces the whole file.
        FileStream file = File.Create(Application.persistentDataPath + Path.DirectorySeparatorChar + "plrDataTSC.dat");
        PlayerSave data = new PlayerSave();
        data.svdLeague = league;
        data.svdPlayerName = playerName;
        data.svdTuPower = tuPower;
        data.svdTuBrakes = tuBrakes;
        data.svdTuHandle = tuHandle;
        data.svdTeamMoney = teamMoney;
        data.svdCoins = coins;
        // The snapshot holds references to the same list objects, not copies.
        data.svdUCars = uCars;
        data.svdUTracks = uTracks;
        data.svdOptMusic = optMusic;
        data.svdOptDust = optDust;
        data.svdOptDmg = optDmg;
        bf.Serialize(file, data);
        file.Close();
    }

    public void load()
    {
        // Same file name and folder as save.
        if (File.Exists(Application.persistentDataPath + Path.DirectorySeparatorChar + "plrDataTSC.dat"))
        {
            PlayerSave data = null;
            FileStream file = File.Open(Application.persistentDataPath + Path.DirectorySeparatorChar + "plrDataTSC.dat", FileMode.Open);

            try
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new SaveBinder();
                data = (PlayerSave)bf.Deserialize(file);
            }
            catch (SerializationException e)
            {
                Console.WriteLine("Failed to deserialize. Reason: " + e.Message);
                // The exception is rethrown after logging, so a corrupt or rejected file stops
                // load here and the default car and track below are not added.
                throw;
            }
            finally
            {
                file.Close();
            }

            if (data != null)
            {
                league = data.svdLeague;

                playerName = data.svdPlayerName;
                tuPower = data.svdTuPower;
                tuBrakes = data.svdTuBrakes;
                tuHandle = data.svdTuHandle;
                teamMoney = data.svdTeamMoney;
                coins = data.svdCoins;
                // The loaded lists replace the ones created in Start.
                uCars = data.svdUCars;
                uTracks = data.svdUTracks;
                optMusic = data.svdOptMusic;
                optDmg = data.svdOptDmg;
                optDust = data.svdOptDust;
            }
        }
        else
        {
            // With no save file, only league and the options are reset; the name and lists keep
            // the values Start assigned.
            league = null;

            optMusic = 0.5f; optDmg = false; optDust = false;
        }


        // Ensures at least one car and one track are unlocked, whether the lists came from the
        // file or from Start.
        if (uCars.Count == 0)
        {
            uCars.Add("Type10");
        }

        if (uTracks.Count == 0)
        {
            uTracks.Add("A1");
        }
    }
}
