/*
 * Lists object kinds, with None as 0, the default value.
 */
using System;

namespace BrideTo.Data {
    public enum OType {
        None = 0,
        Error,
        Namespace,
        Class,
        Interface,
        Object,
        Delegate
    }
}
