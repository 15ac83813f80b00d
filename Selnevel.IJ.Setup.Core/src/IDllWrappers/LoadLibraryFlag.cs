/*
 * Lists load options by their Windows LoadLibraryEx names. Each member except None is a single
 * distinct bit, so members combine with bitwise OR: LOAD_LIBRARY_SEARCH_APPLICATION_DIR |
 * LOAD_LIBRARY_SEARCH_SYSTEM32 gives 0x200 | 0x800 = 0xA00.
 */
namespace Selnevel.IJ.Setup.Core.IDllWrappers
{
    public enum LoadLibraryFlag : int
    {
        None = 0,

        /// <summary>
        /// The members are not in numeric order, but every value is explicit, so reordering them
        /// changes no value.
        /// </summary>
        DONT_RESOLVE_DLL_REFERENCES = 0x00000001,

        LOAD_IGNORE_CODE_AUTHZ_LEVEL = 0x00000010,

        LOAD_LIBRARY_AS_DATAFILE = 0x00000002,

        LOAD_LIBRARY_AS_DATAFILE_EXCLUSIVE = 0x00000040,

        LOAD_LIBRARY_AS_IMAGE_RESOURCE = 0x00000020,

        LOAD_LIBRARY_SEARCH_APPLICATION_DIR = 0x00000200,

        LOAD_LIBRARY_SEARCH_DEFAULT_DIRS = 0x00001000,

        LOAD_LIBRARY_SEARCH_DLL_LOAD_DIR = 0x00000100,

        LOAD_LIBRARY_SEARCH_SYSTEM32 = 0x00000800,

        LOAD_LIBRARY_SEARCH_USER_DIRS = 0x00000400,

        LOAD_WITH_ALTERED_SEARCH_PATH = 0x00000008,

        LOAD_LIBRARY_REQUIRE_SIGNED_TARGET = 0x00000080,

        LOAD_LIBRARY_SAFE_CURRENT_DIRS = 0x00002000,
    }
}
