using UnityEngine;

public class Interactor : MonoBehaviour
{
    public string description;
    public delegate void Del(GameObject _go);

    public Interactor.Del myDelegate;

    public void Interact(GameObject _go)
    {
        myDelegate?.Invoke(_go);
    }
    
}
