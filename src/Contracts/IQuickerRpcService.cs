/*
 * Declares the remote surface of the desktop host, which both pipe ends share. Program attaches it
 * as the client proxy type and serves a wrapped implementation of it. Every member returns a Task
 * and ends with an optional CancellationToken, so each is one awaitable remote call.
 * QuickerRpcMethodPolicy looks members up by nameof, so a renamed member keeps its policy entries.
 * A newly added member counts as a write that needs no capability until it is listed there.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace QuickerRpc.Contracts.Rpc
{
    /// <summary>
    /// The RPC service of the desktop host. Its members and their order match QuickerRpcGuardedService,
    /// which wraps it on both ends of the pipe.
    /// </summary>
    public interface IQuickerRpcService
    {
        /// <summary>
        /// In the read-only set with no capability. Program calls it first, before any session is
        /// fetched or bound.
        /// </summary>
        Task<string> PingAsync(CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Read-only and needs no capability, like the account and web-session getters below.
        /// </summary>
        Task<int> GetProtocolVersionAsync(CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Read-only with no capability. Program calls it before Bind, because Bind needs the
        /// binding that Verify builds from this result.
        /// </summary>
        Task<QuickerRpcHostSessionInfo> GetHostSessionAsync(CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Read-only, no capability.
        /// </summary>
        Task<QuickerRpcAccountInfo> GetQuickerAccountAsync(CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcWebSessionInfo> GetQuickerWebSessionAsync(CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Not in the read-only set, so the policy treats it as a write; it has no capability
        /// entry. changeLog is optional and defaults to null.
        /// </summary>
        Task<QuickerRpcActionUpdateResult> UpdateSharedActionAsync(string actionId, string changeLog = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// A write with no capability. Its Preflight counterpart below takes the same arguments but
        /// is in the read-only set.
        /// </summary>
        Task<QuickerRpcActionPublishResult> PublishSharedActionAsync(string actionId, QuickerRpcActionPublishRequest request, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcActionPublishPreflightResult> PreflightPublishSharedActionAsync(string actionId, QuickerRpcActionPublishRequest request, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// GetSharedActionDetailHtmlAsync and ProbeSharedActionDetailApisAsync are read-only.
        /// SetSharedActionDetailHtmlAsync and SubmitSharedActionForReviewAsync are not, so they
        /// count as writes; none of the four needs a capability.
        /// </summary>
        Task<QuickerRpcActionDocResult> GetSharedActionDetailHtmlAsync(string idOrSharedId, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcActionDocResult> SetSharedActionDetailHtmlAsync(string idOrSharedId, string htmlContent, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcActionDocResult> SubmitSharedActionForReviewAsync(string idOrSharedId, string htmlContent = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<string> ProbeSharedActionDetailApisAsync(string idOrSharedId, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// This member is missing from the read-only set, so the policy classes it as a write even
        /// though it only prepares a session.
        /// </summary>
        Task<QuickerRpcSharedInfoWebSessionResult> PrepareSharedInfoWebSessionAsync(string idOrSharedId, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// The four search and list members here are read-only with no capability. Their default
        /// limits differ: 30 for summaries, 20 for the two searches and 30 for the global
        /// sub-program list.
        /// </summary>
        Task<QuickerRpcSearchActionSummariesResult> SearchActionSummariesAsync(string query, int maxResults = 30, string scope = null, string sort = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcActionSearchResult> SearchActionsAsync(string query, int maxCount = 20, string scope = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcSubProgramSearchResult> SearchGlobalSubProgramsAsync(string query, int maxCount = 20, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcSubProgramSearchResult> ListGlobalSubProgramsAsync(string query, int maxCount = 30, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Creates a sub-program, so it counts as a write; description and icon default to null.
        /// </summary>
        Task<QuickerRpcCreateSubProgramResult> CreateGlobalSubProgramAsync(string name, string description = null, string icon = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Read-only, no capability. returnMode defaults to null.
        /// </summary>
        Task<QuickerRpcGetCompressedSubProgramResult> GetCompressedSubProgramAsync(string subProgramIdOrName, string returnMode = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// The two Apply members for sub-programs are writes with no capability. Both take
        /// expectedEditVersion, defaulting to null, and force, defaulting to false, in the same
        /// order as the action Apply members further down.
        /// </summary>
        Task<QuickerRpcApplySubProgramPatchResult> ApplySubProgramPatchAsync(string subProgramIdOrName, string patchJson, long? expectedEditVersion = null, bool force = false, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcApplySubProgramPatchResult> ApplyProgramToSubProgramAsync(string subProgramIdOrName, string programJson, long? expectedEditVersion = null, bool force = false, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Publish and Update for shared sub-programs are writes; the preflight between them is
        /// read-only. None needs a capability.
        /// </summary>
        Task<QuickerRpcActionPublishResult> PublishSharedSubProgramAsync(string subProgramIdOrName, QuickerRpcActionPublishRequest request, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcActionPublishPreflightResult> PreflightPublishSharedSubProgramAsync(string subProgramIdOrName, QuickerRpcActionPublishRequest request, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcActionUpdateResult> UpdateSharedSubProgramAsync(string subProgramIdOrName, string changeLog = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Counts as a write because it is not in the read-only set, even though the name says edit
        /// rather than change.
        /// </summary>
        Task<QuickerRpcActionUpdateResult> EditGlobalSubProgramAsync(string subProgramIdOrName, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// The two delete members default their confirmation flags the opposite way round:
        /// skipConfirm is true here, while showConfirm on DeleteActionAsync is false.
        /// </summary>
        Task<QuickerRpcActionUpdateResult> DeleteGlobalSubProgramAsync(string subProgramIdOrName, bool skipConfirm = true, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcActionUpdateResult> DeleteActionAsync(string actionId, bool showConfirm = false, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// A write with no capability. Only actionId and targetProfile are required; the row,
        /// column and slot-handling arguments default to null, and allowSwap defaults to false.
        /// </summary>
        Task<QuickerRpcMoveActionResult> MoveActionAsync(string actionId, string targetProfile, int? targetRow = null, int? targetCol = null, bool allowSwap = false, string onNoEmptySlot = null, string onOccupiedSlot = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// The profile members down to EnsureVirtualProcessAsync are all writes with no capability.
        /// count defaults to 1, and dedicatedSubProgramOnly defaults to true.
        /// </summary>
        Task<QuickerRpcCreateGlobalProfilesResult> CreateGlobalProfilesAsync(int count = 1, bool insertAfterFirstPage = false, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcCreateGlobalProfilesResult> ReorderGlobalProfilesAfterFirstAsync(IReadOnlyList<string> profileIds, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcDeleteProfileResult> DeleteEmptyProfilesAsync(IReadOnlyList<string> profileIdsOrNames, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcDeleteProfileResult> PruneEmptyProfilesAsync(string scope, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcCreateVirtualProcessResult> EnsureVirtualProcessAsync(string exeFile, string displayName, string profileNamePrefix, string collectSubProgramName = null, bool dedicatedSubProgramOnly = true, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// A write with no capability, and every argument is optional. Program calls it through the
        /// client wrapper before Bind, through the raw proxy, and again after Bind with only a
        /// title.
        /// </summary>
        Task<QuickerRpcCreateActionResult> CreateActionAsync(string title = null, string description = null, string icon = null, string profileId = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcActionUpdateResult> EditActionAsync(string actionId, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// A write with no capability. enableDebugging and waitForComplete both default to false.
        /// </summary>
        Task<QuickerRpcActionRunResult> RunActionAsync(string actionId, string inputParam = null, bool enableDebugging = false, bool waitForComplete = false, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Both trace members are writes that need the "action-trace" capability. StreamJsonRpc
        /// carries an IProgress&lt;T&gt; argument across the pipe, so trace events reach the caller
        /// while the run is in progress.
        /// </summary>
        Task<QuickerRpcActionTraceRunResult> RunActionTraceAsync(string actionId, string inputParam = null, IProgress<QuickerRpcActionTraceEvent> progress = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcActionTraceRunResult> RunXActionTraceAsync(string xActionJson, string inputParam = null, IProgress<QuickerRpcActionTraceEvent> progress = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// A write with no capability, like the variable edit that follows.
        /// </summary>
        Task<QuickerRpcFloatActionResult> FloatActionAsync(string actionId, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcSubProgramVariableEditResult> EditGlobalSubProgramVariableAsync(string subProgramIdOrName, string variableKey, string defaultValue, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Both this member and GetActionProgramSourceAsync are read-only with no capability.
        /// </summary>
        Task<QuickerRpcGetCompressedActionResult> GetCompressedActionByIdAsync(string actionId, string returnMode = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcGetActionProgramSourceResult> GetActionProgramSourceAsync(string actionId, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Both action-source Apply members are writes with no capability. The storage variant adds
        /// a QuickerRpcActionStorageIdentity before the same expectedEditVersion and force pair.
        /// </summary>
        Task<QuickerRpcApplyXActionResult> ApplyActionProgramSourceAsync(string actionId, string bodyJson, long? expectedEditVersion = null, bool force = false, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcApplyXActionResult> ApplyActionProgramSourceWithStorageAsync(string actionId, string bodyJson, QuickerRpcActionStorageIdentity storageIdentity, long? expectedEditVersion = null, bool force = false, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// This member and SearchActionLibraryAsync are read-only with no capability. The library
        /// search starts at page 1, returns up to 20 results and leaves days unset.
        /// </summary>
        Task<QuickerRpcGetCompressedSharedActionResult> GetCompressedSharedActionAsync(string sharedActionId, string returnMode = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcSearchActionLibraryResult> SearchActionLibraryAsync(string keyword, int page = 1, int? days = null, int maxResults = 20, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Both Apply members and UpdateActionMetadataAsync are writes with no capability. In
        /// UpdateActionMetadataAsync every field after actionId is optional.
        /// </summary>
        Task<QuickerRpcApplyXActionResult> ApplyXActionToActionAsync(string actionId, string xActionJson, long? expectedEditVersion = null, bool force = false, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcApplyActionPatchResult> ApplyActionPatchToActionAsync(string actionId, string patchJson, long? expectedEditVersion = null, bool force = false, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcUpdateActionMetadataResult> UpdateActionMetadataAsync(string actionId, string title = null, string description = null, string icon = null, string contextMenuData = null, long? expectedEditVersion = null, bool force = false, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// All step-runner and designer lookup members down to SearchToolboxModulesAsync are
        /// read-only with no capability. skip has no default on the two paged searches, so callers
        /// must always pass it.
        /// </summary>
        Task<QuickerRpcSearchStepRunnersResult> SearchStepRunnersAsync(string keyword, int? maxResults = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcSearchStepRunnersResult> ListStepRunnersAsync(int? maxResults = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcStepRunnerDetailResult> GetStepRunnerDetailAsync(string stepRunnerKey, string controlFieldValue = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcStepRunnerInputContractResult> GetStepRunnerInputContractAsync(QuickerRpcStepRunnerInputContractRequest request, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcStepRunnerDetailResult> GetStepRunnerUiDetailAsync(string stepRunnerKey, string controlFieldValue = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcActionStepSummariesResult> GetActionStepSummariesAsync(IList<QuickerRpcActionStepSummaryInput> steps, string embeddedSubProgramsJson = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcDesignerSearchPageResult> SearchStepQuickInsertAsync(string keyword, int skip, IList<QuickerRpcQuickInsertSubProgramInput> subPrograms, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcDesignerSearchPageResult> SearchToolboxModulesAsync(string keyword, int skip, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Read-only, but it still needs the "clipboard" capability; the write member below needs
        /// the same capability and counts as a write.
        /// </summary>
        Task<QuickerRpcClipboardSpecialFormatReadResult> ReadClipboardSpecialFormatAsync(string format, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcClipboardSpecialFormatWriteResult> WriteClipboardSpecialFormatAsync(string format, string text, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// The icon and resource-catalog members are read-only with no capability. The icon search
        /// defaults to 40 results, and the icon page defaults to skip 0 and take 96.
        /// </summary>
        Task<QuickerRpcSearchFontAwesomeIconsResult> SearchFontAwesomeIconsAsync(string query, int maxResults = 40, bool expand = false, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcFontAwesomePageResult> SearchFontAwesomeIconsPageAsync(string query, string style, int skip = 0, int take = 96, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcResourceCatalogPageResult> GetActionResourceCatalogPageAsync(QuickerRpcResourceCatalogPageRequest request, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcResourceCatalogPageResult> GetGlobalSubProgramResourceCatalogPageAsync(QuickerRpcResourceCatalogPageRequest request, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcResolveFontAwesomeIconsResult> ResolveFontAwesomeIconsAsync(IList<string> specs, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Read-only, but it needs "expressions". ExecuteExpressionAsync needs the same capability
        /// and is a write; onUiThread defaults to false.
        /// </summary>
        Task<QuickerRpcCodeSyntaxCheckResult> CheckExpressionSyntaxAsync(string code, IDictionary<string, string> variableTypes = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcExpressionExecuteResult> ExecuteExpressionAsync(string code, string variablesJson = null, bool onUiThread = false, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// A write that needs "browser". ListBrowserTabsAsync needs the same capability but is
        /// read-only.
        /// </summary>
        Task<QuickerRpcChromeControlResult> ExecuteChromeControlAsync(string operation, string parametersJson = null, string sessionId = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcChromeControlTabsResult> ListBrowserTabsAsync(CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Read-only and needs "expressions", the same capability as the expression members above.
        /// </summary>
        Task<QuickerRpcCodeSyntaxCheckResult> CheckCSharpScriptSyntaxAsync(string code, string references = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Every settings member needs "settings". Search, List, Get, ListSettingsPages,
        /// ListSettingsDirectLinks and ResolveSettingsIntent are read-only; Set, Apply and
        /// OpenSettingsUi are writes.
        /// </summary>
        Task<QuickerRpcSearchSettingsResult> SearchSettingsAsync(string query, int maxResults = 30, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcListSettingsResult> ListSettingsAsync(string scope = null, int maxResults = 100, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcGetSettingResult> GetSettingAsync(string key, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Program calls this after Bind and prints either "forwarded" or the code of a
        /// QuickerRpcClientException.
        /// </summary>
        Task<QuickerRpcSetSettingResult> SetSettingAsync(string key, string value, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcApplySettingsResult> ApplySettingsAsync(IList<QuickerRpcSettingChangeItem> changes, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcListSettingsPagesResult> ListSettingsPagesAsync(CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcListSettingsDirectLinksResult> ListSettingsDirectLinksAsync(CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// A write under "settings". Only target is required; the other selectors default to null.
        /// </summary>
        Task<QuickerRpcOpenSettingsUiResult> OpenSettingsUiAsync(string target, string exeFile = null, string searchText = null, string query = null, string settingKey = null, string preset = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcResolveSettingsIntentResult> ResolveSettingsIntentAsync(string query = null, string settingKey = null, string preset = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Read-only with no capability, unlike the settings intent member just above it.
        /// maxResults defaults to 12.
        /// </summary>
        Task<QuickerRpcResolveLauncherIntentResult> ResolveLauncherIntentAsync(string query, int maxResults = 12, string scopes = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// The trigger members need "triggers". The two List members are read-only; SaveTrigger,
        /// DeleteTrigger and SetTriggerEnabled are writes.
        /// </summary>
        Task<QuickerRpcTriggerListResult> ListTriggersAsync(string query = null, string eventType = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcTriggerEventTypesResult> ListTriggerEventTypesAsync(string eventType = null, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcTriggerSaveResult> SaveTriggerAsync(QuickerRpcTriggerTaskInfo task, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcTriggerDeleteResult> DeleteTriggerAsync(string id, CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcTriggerSaveResult> SetTriggerEnabledAsync(string id, bool enabled, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Read-only under "search-index"; the rebuild below needs the same capability and is a
        /// write, with region defaulting to null.
        /// </summary>
        Task<QuickerRpcSearchIndexStatusResult> GetSearchIndexStatusAsync(CancellationToken cancellationToken = default(CancellationToken));
        Task<QuickerRpcSearchIndexRebuildResult> RebuildSearchIndexAsync(string region = null, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Read-only with no capability. includeXAction defaults to false.
        /// </summary>
        Task<QuickerRpcDesignerContextResult> GetActionDesignerContextAsync(bool includeXAction = false, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// A write under "text-tools". timeoutSeconds defaults to 300.
        /// </summary>
        Task<QuickerRpcTextToolRunResult> RunTextToolAsync(string toolId, string currentValue = null, int timeoutSeconds = 300, CancellationToken cancellationToken = default(CancellationToken));
    }
}
