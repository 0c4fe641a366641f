using UnityEngine;

namespace Manager
{
	/// <summary>
	/// Clones the pre-created objects that the PreCreTypes under the manager hold.
	/// </summary>
	public class ManagerGen : MonoBehaviour
	{
		void Awake()
		{
			G.Managers.Gen = this;
		}

		/// <summary>
		/// The clone is left inactive, as its template is.
		/// </summary>
		public GameObject GenPreCre(string type, string name, Vector3 position, Transform parent)
		{
			foreach (PreCreType preCreType in GetComponentsInChildren<PreCreType>())
			{
				if (preCreType.typeName != type)
				{
					continue;
				}
				foreach (GameObject preCre in preCreType.preCres)
				{
					if (preCre.name == name)
					{
						GameObject created = (GameObject)Instantiate(preCre, position, preCre.transform.rotation);
						created.transform.parent = parent;
						return created;
					}
				}
			}
			Debug.LogError("No pre-created " + type + " named " + name);
			return null;
		}
	}
}
