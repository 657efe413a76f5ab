/*
 * Result adding a numeric ErrorCode beside the Error string IResult already has.
 */
namespace Facebook.Unity {
  public interface IPayResult : IResult {
    long ErrorCode { get; }
  }
}
