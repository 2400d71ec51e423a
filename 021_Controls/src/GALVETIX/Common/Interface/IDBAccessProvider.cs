using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using Galvetix.Common.Interface.Model;

namespace Galvetix.Common.Interface
{
    /// <summary>
    /// Database access the controls need, supplied by the application: SQL queries with parameters,
    /// and the stored display-item settings of a list (per program ID and list ID).
    /// </summary>
    public interface IDBAccessProvider
    {
        /// <summary>Runs the query with its parameters (names with '@').</summary>
        Task<DataTable> GetDataAsync(string sql, Dictionary<string, object> parameters, bool readOnly);

        /// <summary>Registers the list's columns as its basic display items (first use of the settings screen).</summary>
        Task CreateDispItemSetBasic(string programId, string listId, List<DispItemBasicModel> basicItems);

        /// <summary>Saved settings of the list: columns 表示項目設定SEQ and 表示項目設定名称.</summary>
        Task<DataTable> GetSaveDispItemSetList(string programId, string listId);

        /// <summary>Basic display items of the list: columns 表示項目ID, 項目名称, フィールド名称 ...</summary>
        Task<DataTable> GetTargetDispItemBasic(string programId, string listId);

        Task<List<DispItemSetModel>> GetSaveDispItemSetModelList(string programId, string listId);

        Task<List<DispItemSetDtlModel>> GetSaveDispItemSetDtlModelList(string programId, string listId);

        /// <summary>Saves a setting with its rows; new or over the one with the same SEQ. It becomes the applied one.</summary>
        Task DispItemSettingSaveProcess(DispItemSetModel setting, List<DispItemSetDtlModel> details, bool isNew);

        Task DeleteDispItemSet(string programId, string listId, int dispItemSetSeq);

        /// <summary>Marks the setting as the one applied to the list.</summary>
        Task SetTargetAppyFlg(string programId, string listId, int dispItemSetSeq);
    }
}
