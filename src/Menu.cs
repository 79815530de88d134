using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Loads the trick scene by name; it must be in the build settings.
	/// </summary>
	public void Test()
	{
		SceneManager.LoadScene("Magic1");
	}

}
