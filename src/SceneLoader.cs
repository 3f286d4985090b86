using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SceneLoader : MonoBehaviour
{
    public RectTransform loadMenu;
    public ProgressBar progress;

	// Use this for initialization
	void Awake ()
	{
	
	}

	// Use this for initialization
	void Start ()
	{
	    loadMenu.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
	
	public void LoadScene(string name)
	{
	    OSHookBridge.TryToShowBanner();
		// The range is set first: the coroutine's first SetVal runs inside this call.
		progress.SetMin(0f);
		progress.SetMax(1f);
		StartCoroutine(LoadSceneCoroutine(name));
	}
	
	IEnumerator LoadSceneCoroutine(string name)
	{
	    loadMenu.gameObject.SetActive(true);
        loadMenu.transform.SetAsLastSibling();

		AsyncOperation ao = Application.LoadLevelAsync(name);
        // The bar tracks AsyncOperation.progress until the scene has loaded.
        while (!ao.isDone)
        {
    		progress.SetVal(ao.progress);
			yield return null;
		}
	}
}
