/// <summary>Interface <c>Observable</c> for the classes that notify <see cref="Observer"/>s</summary>
public interface Observable
{
    /// <summary>
    /// Attaches an observer that will be updated when something changes
    /// </summary>
    /// <param name="observer">the observer to attach</param>
    void attach(Observer observer);
}
