/// <summary>Interface <c>Observer</c> for the classes that follow an <see cref="Observable"/></summary>
public interface Observer
{
    /// <summary>
    /// Keeps the observable that this observer follows
    /// </summary>
    /// <param name="observable">the observable object</param>
    void setObservable(Observable observable);

    /// <summary>
    /// Called by the observable when something changed
    /// </summary>
    /// <param name="obj">optional information of the change</param>
    void update(object obj = null);
}
