// Stand-in for the C++ standard library's types (the Dinkumware <string>, <stdexcept>, <vector> of
// Visual C++) as the project's code names them: opaque, the iterator tags empty.
namespace std
{
    /// <summary>
    /// These are empty here, while the library's exception types hold a message.
    /// </summary>
    internal struct exception { }
    internal struct logic_error { }
    internal struct runtime_error { }
    internal struct BasicString { }
    internal struct _Container_base { }
    internal struct _Iterator_base { }
    internal struct DrawTextureParametersIterator { }
    internal struct DrawTextureParametersVector { }
    internal struct DrawTextureParametersConstIterator { }
    internal struct PairHolder { }
    internal struct AllocatorHolder { }
    internal struct forward_iterator_tag { }
    internal struct random_access_iterator_tag { }
    internal struct _Nonscalar_ptr_iterator_tag { }
    internal struct _Range_checked_iterator_tag { }
    internal struct _Unchanged_checked_iterator_base_type_tag { }
}
