/*
 * Defines the data types that IQuickerRpcService passes as parameters and results. Only the host
 * session type has properties. Its Endpoint and Capabilities go through
 * QuickerRpcHostDiscovery.Verify, which checks the endpoint and turns the capabilities into the
 * QuickerRpcHostBinding that a client binds to. The other types are sealed and declare no members,
 * so as written an instance carries no data in either direction.
 */
using System.Collections.Generic;

namespace QuickerRpc.Contracts.Rpc
{
    /// <summary>
    /// The result of GetHostSessionAsync, and the only type here whose contents Program reads.
    /// </summary>
    public sealed class QuickerRpcHostSessionInfo
    {
        /// <summary>
        /// Must be non-blank and equal, ordinally, to the endpoint the client connected to, or
        /// Verify throws InvalidOperationException. For example, "Quicker-RPC-example-42" is
        /// rejected against "quicker-rpc-example-42" for case alone.
        /// </summary>
        public string Endpoint { get; set; }
        /// <summary>
        /// Verify copies this list into an ordinal HashSet, so duplicates collapse, and a null list
        /// becomes a binding that supports no capability. Program prints "none" when the list is
        /// empty.
        /// </summary>
        public IList<string> Capabilities { get; set; }
    }

    /// <summary>
    /// These member-less types each give an interface member its own distinct parameter or result
    /// type. Adding a property to one changes only that member's payload.
    /// </summary>
    public sealed class QuickerRpcAccountInfo { }
    public sealed class QuickerRpcActionDocResult { }
    public sealed class QuickerRpcActionPublishPreflightResult { }
    public sealed class QuickerRpcActionPublishRequest { }
    public sealed class QuickerRpcActionPublishResult { }
    public sealed class QuickerRpcActionRunResult { }
    public sealed class QuickerRpcActionSearchResult { }
    public sealed class QuickerRpcActionStepSummariesResult { }
    public sealed class QuickerRpcActionStepSummaryInput { }
    public sealed class QuickerRpcActionStorageIdentity { }
    public sealed class QuickerRpcActionTraceEvent { }
    public sealed class QuickerRpcActionTraceRunResult { }
    public sealed class QuickerRpcActionUpdateResult { }
    public sealed class QuickerRpcApplyActionPatchResult { }
    public sealed class QuickerRpcApplySettingsResult { }
    public sealed class QuickerRpcApplySubProgramPatchResult { }
    public sealed class QuickerRpcApplyXActionResult { }
    public sealed class QuickerRpcChromeControlResult { }
    public sealed class QuickerRpcChromeControlTabsResult { }
    public sealed class QuickerRpcClipboardSpecialFormatReadResult { }
    public sealed class QuickerRpcClipboardSpecialFormatWriteResult { }
    public sealed class QuickerRpcCodeSyntaxCheckResult { }
    public sealed class QuickerRpcCreateActionResult { }
    public sealed class QuickerRpcCreateGlobalProfilesResult { }
    public sealed class QuickerRpcCreateSubProgramResult { }
    public sealed class QuickerRpcCreateVirtualProcessResult { }
    public sealed class QuickerRpcDeleteProfileResult { }
    public sealed class QuickerRpcDesignerContextResult { }
    public sealed class QuickerRpcDesignerSearchPageResult { }
    public sealed class QuickerRpcExpressionExecuteResult { }
    public sealed class QuickerRpcFloatActionResult { }
    public sealed class QuickerRpcFontAwesomePageResult { }
    public sealed class QuickerRpcGetActionProgramSourceResult { }
    public sealed class QuickerRpcGetCompressedActionResult { }
    public sealed class QuickerRpcGetCompressedSharedActionResult { }
    public sealed class QuickerRpcGetCompressedSubProgramResult { }
    public sealed class QuickerRpcGetSettingResult { }
    public sealed class QuickerRpcListSettingsDirectLinksResult { }
    public sealed class QuickerRpcListSettingsPagesResult { }
    public sealed class QuickerRpcListSettingsResult { }
    public sealed class QuickerRpcMoveActionResult { }
    public sealed class QuickerRpcOpenSettingsUiResult { }
    public sealed class QuickerRpcQuickInsertSubProgramInput { }
    public sealed class QuickerRpcResolveFontAwesomeIconsResult { }
    public sealed class QuickerRpcResolveLauncherIntentResult { }
    public sealed class QuickerRpcResolveSettingsIntentResult { }
    public sealed class QuickerRpcResourceCatalogPageRequest { }
    public sealed class QuickerRpcResourceCatalogPageResult { }
    public sealed class QuickerRpcSearchActionLibraryResult { }
    public sealed class QuickerRpcSearchActionSummariesResult { }
    public sealed class QuickerRpcSearchFontAwesomeIconsResult { }
    public sealed class QuickerRpcSearchIndexRebuildResult { }
    public sealed class QuickerRpcSearchIndexStatusResult { }
    public sealed class QuickerRpcSearchSettingsResult { }
    public sealed class QuickerRpcSearchStepRunnersResult { }
    public sealed class QuickerRpcSetSettingResult { }
    public sealed class QuickerRpcSettingChangeItem { }
    public sealed class QuickerRpcSharedInfoWebSessionResult { }
    public sealed class QuickerRpcStepRunnerDetailResult { }
    public sealed class QuickerRpcStepRunnerInputContractRequest { }
    public sealed class QuickerRpcStepRunnerInputContractResult { }
    public sealed class QuickerRpcSubProgramSearchResult { }
    public sealed class QuickerRpcSubProgramVariableEditResult { }
    public sealed class QuickerRpcTextToolRunResult { }
    public sealed class QuickerRpcTriggerDeleteResult { }
    public sealed class QuickerRpcTriggerEventTypesResult { }
    public sealed class QuickerRpcTriggerListResult { }
    public sealed class QuickerRpcTriggerSaveResult { }
    public sealed class QuickerRpcTriggerTaskInfo { }
    public sealed class QuickerRpcUpdateActionMetadataResult { }
    public sealed class QuickerRpcWebSessionInfo { }
}
