namespace Models
{
    /// <summary>
    /// Marks a model that a view observes.
    /// </summary>
    public interface ISubject
    {
    }
}
