using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

/// <summary>
/// Sends level statistics via post to server when completed,
/// Note, that this thing is used only in test levels, not in main game
/// </summary>
[RequireComponent(typeof(LevelChanger))]
public class TestLevelDataSender : MonoBehaviour
{

	public string ReceiverUrl = "http://leveltests.example/home/submitdata";
    

	private bool _once = false;

	private LevelChanger _levelChanger;

	private IEnumerator _coroutine;
    private float _elapsedtime;

	// Use this for initialization
	void Start ()
	{
	    _levelChanger = GetComponentInParent<LevelChanger>();


	}
	
	// Update is called once per frame
	void Update ()
	{
        _elapsedtime += Time.deltaTime;

	    // The flag keeps a completed level from posting on every later frame.
	    if (!_levelChanger.IsCompleted || _once) return;
        _once = true;
	    _coroutine = PostData();
	    StartCoroutine(_coroutine);
	}

    IEnumerator PostData()
    {

        //Get query string with user's name and test level id
        string appUrl = Application.absoluteURL;

        // Parameters come from the page URL, so outside a browser build the defaults are used.
        var get = GetParams(appUrl);        
        string userName = get.ContainsKey("user") ? get["user"] : "Unknown";
        string testId = get.ContainsKey("id") ? get["id"] : "0";
        
        // Time is counted from this component's first frame up to completion.
        float elapsed = _elapsedtime;
        

	    RoomDamageHandler r = GameObject.FindGameObjectWithTag("Room").GetComponent<RoomDamageHandler>();
        LevelObjectiveController o = GameObject.FindGameObjectWithTag("GameController").GetComponent<LevelObjectiveController>();

        WWWForm form = new WWWForm();
        form.AddField("user_name", userName);
	    form.AddField("test_level_id", testId);

	    form.AddField("fur_integrity", r.GetActualRoomIntegrity());
	    form.AddField("time_played", elapsed.ToString());
	    form.AddField("max_furniture_integrity", o.DamageObjective);

        // Send form with all test level data
        WWW postRequest = new WWW(ReceiverUrl, form);

        //wait
        yield return postRequest;

        // debug info
        print("Response from server:");
        print(postRequest.text);
    }

	static Dictionary<string, string> GetParams(string uri)
	{
		// Group 2 is the key and group 3 the value; a key repeated in the query makes ToDictionary
		// throw.
		MatchCollection matches = Regex.Matches(uri, @"[\?&](([^&=]+)=([^&=#]*))", RegexOptions.CultureInvariant);
		return matches.Cast<Match>().ToDictionary(
			m => Uri.UnescapeDataString(m.Groups[2].Value),
			m => Uri.UnescapeDataString(m.Groups[3].Value)
		);
	}

}
