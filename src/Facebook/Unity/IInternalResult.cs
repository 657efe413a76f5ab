/*
 * Result adding a CallbackId string, visible only inside this assembly.
 */
namespace Facebook.Unity {
  internal interface IInternalResult : IResult {
    string CallbackId { get; }
  }
}
