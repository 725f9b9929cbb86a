/*
 * Shows release notes as a list of VersionScrollItem rows. Each enable registers two socket
 * callbacks and asks the server for version info. The rows themselves are built only on the first
 * enable, from the release-log cache, newest first and capped at ten. Info and fetch replies mark
 * rows whose reward has been taken, by id.
 */
using UnityEngine;
using System.Collections;
using LitJson;

public class VersionPanel : BaseMonoBehaviour {
		public UILabel titleTxt;
		public VersionScrollView list;
		/// <summary>
		/// Set once the rows have been built, so later enables only re-request info and lay the
		/// list out again.
		/// </summary>
		bool first;
		UILabel title;

		public void Awake() {
			title = transform.FindChild ("titleTxt").GetComponent<UILabel> ();
			title.text = Manager.Language.GetString ("VersionPanel.title");
			titleTxt.text = Manager.Language.GetString ("VersionPanel.titleTxt1");
		}
	
		public void OnEnable ()
		{
				if (Socket) {
						Socket.addCallBack (CMD.ActVersion_getinfo,new GameSocket.SocketCallback (onInfo));
						Socket.addCallBack (CMD.ActVersion_fetch,new GameSocket.SocketCallback (onReward));
						show ();
				}
		}
	
		public void OnDisable ()
		{
				if (Socket) {
						Socket.removeCallBack (CMD.ActVersion_getinfo,new GameSocket.SocketCallback (onInfo));
						Socket.removeCallBack (CMD.ActVersion_fetch,new GameSocket.SocketCallback (onReward));
				}
		}
	
		private void onInfo (JsonData msg)
		{
				Data.activity.initVersionInfo (msg ["data"]);
				// Each id in the stored list gets its row's Get button replaced by the taken
				// label.
				for (int i=0; i<Data.activity.versionInfo.list.Length; i++) {						
						list.showUpdate (Data.activity.versionInfo.list [i]);
				}
		}
	
		private void onReward (JsonData msg)
		{
				int id = System.Convert.ToInt32 (msg ["data"] ["id"].ToString ());
				list.showUpdate (id);
		}
	
		public void show ()
		{
				Socket.Send (CMD.ActVersion_getinfo);
				Hashtable publishs = Cache.ReleaseLogsList;
				
				if (!first) {
						ArrayList tempList = new ArrayList ();
						first = true;
						foreach (DictionaryEntry de in publishs) {
								release_logs item = (release_logs)de.Value;
								tempList.Add (item);
						}
						// Sorted by ascending id, then walked from the end so the highest id is
						// added first. For example, ids 1 to 12 add rows 12 down to 3.
						tempList.Sort (new VersionCompare ());
						int len = tempList.Count;
						int num=0;
						for (int i=len-1; i>=0; i--) {
								release_logs item = (release_logs)tempList [i];
								list.addItem (item);
								num++;
								
								// The first row added, which has the highest id, supplies the
								// version shown in the heading.
								if(num==1){
									titleTxt.text = string.Format (Manager.Language.GetString ("VersionPanel.titleTxt"), item.version);
								}
								if (num == 10) {
										break;
								}
						}
				}
				list.Reposition ();
		}

		class VersionCompare : IComparer
		{
				public int Compare (object x, object y)
				{
						release_logs a = (release_logs)x;
						release_logs b = (release_logs)y;
						return a.id - b.id;
				}
		}
}
