/*
 * Selects between inserting a new employee record and editing an existing one.
 */
namespace ConHist
{
    internal enum FormMode
    {
        NewRecord = 1,
        EditRecord = 2,
    }
}
