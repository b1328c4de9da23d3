/// <summary>
/// Marker attribute whose constructor accepts a type but keeps nothing.
/// </summary>
public sealed class MonoPInvokeCallbackAttribute : System.Attribute {
    public MonoPInvokeCallbackAttribute(System.Type type) {
    }
}
