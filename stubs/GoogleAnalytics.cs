// Stand-in for Google Analytics for Unity (v3), a service that is not reached from here: each hit is
// logged instead of sent.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void StartSession(){
		Debug.Log("Analytics session started");
	}

	public void LogScreen(string title){
		Debug.Log("Analytics screen " + title);
	}

	public void LogEvent(EventHitBuilder builder){
		Debug.Log("Analytics event " + builder.category + " / " + builder.action);
	}
}

public class EventHitBuilder {
	internal string category;
	internal string action;

	public EventHitBuilder SetEventCategory(string eventCategory){
		category = eventCategory;
		return this;
	}

	public EventHitBuilder SetEventAction(string eventAction){
		action = eventAction;
		return this;
	}
}
