/*
 * The two states a NationModel can be in.
 */
namespace Models
{
    public class NationState
    {
        public enum States { active, destroyed };
    }
}
