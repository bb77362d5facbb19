/*
 * Keeps its object alive across scene loads, then destroys it in the first frame the active
 * scene's name matches DestroyInThisScene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ObjectPermanence : MonoBehaviour
{
    GameObject myGameObject;

    public string DestroyInThisScene;

    private void Awake()
    {
        if(myGameObject == null)
        {
            myGameObject = gameObject;
        }
        DontDestroyOnLoad(myGameObject);
    }

    private void Update()
    {
        if(SceneManager.GetActiveScene().name == DestroyInThisScene)
        {
            Destroy(gameObject);
        }
    }
}
