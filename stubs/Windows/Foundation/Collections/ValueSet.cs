// Stand-in for WinRT Windows.Foundation.Collections.ValueSet: the string-keyed values of one app service message.
using System.Collections.Generic;

namespace Windows.Foundation.Collections
{
    public sealed class ValueSet : Dictionary<string, object>
    {
    }
}
