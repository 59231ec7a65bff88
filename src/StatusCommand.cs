/*
 * Lifecycle states of one query: waiting, in progress, succeeded, failed.
 */
namespace NANDLite
{
    enum StatusCommand
    {
        WaitForQuery,
        QueryInProgress,
        QuerySuccess,
        QueryError
    }
}
