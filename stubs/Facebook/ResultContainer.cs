// Stand-in for the social SDK's result container: a parsed result dictionary and its raw JSON text.
namespace Facebook.Unity {
  using System.Collections.Generic;
  using System.Text.Json;

  internal class ResultContainer {
    internal ResultContainer(IDictionary<string, object> resultDictionary) {
      ResultDictionary = resultDictionary;
      RawResult = JsonSerializer.Serialize(resultDictionary);
    }

    public IDictionary<string, object> ResultDictionary { get; private set; }

    public string RawResult { get; private set; }
  }
}
