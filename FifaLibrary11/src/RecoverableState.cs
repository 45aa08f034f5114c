/*
 * Tracks how recoverable something is as one of five levels and merges further findings into it. A
 * state is built with an initial value, other states or raw values are folded in with CombineWith,
 * and CanRecover then reports the result. Correct is neutral in either position, and
 * PartiallyRecoverable absorbs every other level.
 */
namespace FifaLibrary11
{
  public class RecoverableState
  {
    public enum Values
    {
      NotRecoverable = 0,
      PartiallyRecoverable = 1,
      Recoverable = 2,
      AlreadyRecovered = 3,
      Correct = 4
    }
    /// <summary>
    /// Public and mutable; each CombineWith call overwrites it with the merged result.
    /// </summary>
    public Values value;

    public RecoverableState(Values initialValue)
    {
      value = initialValue;
    }

    /// <summary>
    /// The stored value is the first operand; e.g. Recoverable combined with NotRecoverable stores
    /// and returns PartiallyRecoverable.
    /// </summary>
    public RecoverableState.Values CombineWith(RecoverableState otherState)
    {
      value = Combine(value, otherState.value);
      return value;
    }

    public RecoverableState.Values CombineWith(RecoverableState.Values otherStateValue) {
      value = Combine(value, otherStateValue);
      return value;
    }

    /// <summary>
    /// NotRecoverable, AlreadyRecovered and Correct all return false.
    /// </summary>
    public bool CanRecover() {
      return value == Values.Recoverable || value == Values.PartiallyRecoverable;
    }

    /// <summary>
    /// Correct leaves the other state as it is. For example, NotRecoverable then Correct stays
    /// NotRecoverable, while Recoverable then NotRecoverable gives PartiallyRecoverable.
    /// </summary>
    static private Values Combine(Values firstState, Values secondState)
    {
      // Values outside the enum fall to the default branches and leave firstState unchanged.
      switch (firstState)
      {
        case Values.Correct:
          return secondState;
        case Values.Recoverable:
          switch (secondState)
          {
            case Values.Correct:
            case Values.AlreadyRecovered:
            case Values.Recoverable:
              return Values.Recoverable;
            case Values.NotRecoverable:
            case Values.PartiallyRecoverable:
              return Values.PartiallyRecoverable;
            default:
              return firstState;
          }
        // Whatever the second value is, a partial result stays partial.
        case Values.PartiallyRecoverable:
          return Values.PartiallyRecoverable;
        case Values.NotRecoverable:
          switch (secondState)
          {
            case Values.Correct: 
            case Values.NotRecoverable: 
              return Values.NotRecoverable;
            case Values.Recoverable:
            case Values.PartiallyRecoverable:
              return Values.PartiallyRecoverable;
            // NotRecoverable followed by AlreadyRecovered reports AlreadyRecovered, and the
            // reverse order gives the same.
            case Values.AlreadyRecovered:
              return Values.AlreadyRecovered;
            default:
              return firstState;
          }
        case Values.AlreadyRecovered:
          switch (secondState)
          {
            case Values.Correct:
            case Values.NotRecoverable:
            case Values.AlreadyRecovered:
              return Values.AlreadyRecovered;
            case Values.PartiallyRecoverable:
              return Values.PartiallyRecoverable;
            // An earlier recovery does not hide new recoverable work: AlreadyRecovered then
            // Recoverable gives Recoverable.
            case Values.Recoverable:
              return Values.Recoverable;
            default:
              return firstState;
          }
        default:
          return firstState;
      }
    }
  }
}
