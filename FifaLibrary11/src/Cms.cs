/*
 * Declares an empty internal class with no members or behavior.
 */
namespace FifaLibrary11 {
  class Cms {
  }
}
