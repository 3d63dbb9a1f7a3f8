/*
 * Declares an analytics contract covering setup, named events with optional parameter maps, and
 * pause notification.
 */
namespace RalraLia.Analytics
{
	public interface IAnalytics
	{
		void Init();
		void TrackEvent(string eventName);
		void TrackEvent(string eventName, System.Collections.Generic.Dictionary<string, object> parameters);
        void ApplicationOnPause(bool Paused);
	} 
}
