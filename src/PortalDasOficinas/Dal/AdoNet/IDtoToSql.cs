/*
 * Generic contract that turns an entity into SQL: the insert runs and returns an int, while update
 * and delete return query text.
 */
namespace PortalDasOficinas.Dal.AdoNet
{
    public interface IDtoToSql<TEntity> where TEntity : class
    {
        int ExecInsertQuery(TEntity input, string con);

        string GetUpdateQuery(TEntity input, string con);

        string GetDeleteQuery(TEntity input, string con);
    }
}
