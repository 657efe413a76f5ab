/*
 * Three HTTP verbs for requests: GET, POST and DELETE.
 */
namespace Facebook.Unity {
  public enum HttpMethod {
    GET,
    POST,
    DELETE
  }
}
