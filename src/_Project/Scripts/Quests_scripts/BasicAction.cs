using System.Collections;

public abstract class BasicAction
{
    public ActionQueue queueOfActions;

    //Runs the action, then lets the queue start the next one
    public abstract IEnumerator Invoke();
}
