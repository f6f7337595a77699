namespace Models
{
    /// <summary>
    /// Marks a view that observes a model.
    /// </summary>
    public interface IObserver
    {
    }
}
