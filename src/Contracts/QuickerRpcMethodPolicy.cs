/*
 * Sorts service members, by name, along two separate axes: whether a call only reads, and which
 * capability the host must declare for it. Both checks are plain lookups in ordinal tables, so a
 * name missing from the read-only set counts as a write, and a name missing from the capability
 * map needs none. Both tables are built with nameof over IQuickerRpcService, so a misspelt entry
 * fails to compile.
 */
using System;
using System.Collections.Generic;

namespace QuickerRpc.Contracts.Rpc
{
    /// <summary>
    /// What the gate needs to know of each IQuickerRpcService member, by member name. A name that
    /// is not listed as read-only counts as a write; a name with no capability needs none.
    /// </summary>
    public static class QuickerRpcMethodPolicy
    {
        /// <summary>
        /// Only membership matters here; order carries no meaning. This set and the capability map
        /// are independent. GetSettingAsync is in both, so it is a read that still needs
        /// "settings"; SetSettingAsync is only in the map, so it is a write that needs "settings".
        /// </summary>
        private static readonly HashSet<string> ReadOnlyMethods = new HashSet<string>(StringComparer.Ordinal)
        {
            nameof(IQuickerRpcService.PingAsync),
            nameof(IQuickerRpcService.GetProtocolVersionAsync),
            nameof(IQuickerRpcService.GetHostSessionAsync),
            nameof(IQuickerRpcService.GetQuickerAccountAsync),
            nameof(IQuickerRpcService.GetQuickerWebSessionAsync),
            nameof(IQuickerRpcService.PreflightPublishSharedActionAsync),
            nameof(IQuickerRpcService.GetSharedActionDetailHtmlAsync),
            nameof(IQuickerRpcService.ProbeSharedActionDetailApisAsync),
            nameof(IQuickerRpcService.SearchActionSummariesAsync),
            nameof(IQuickerRpcService.SearchActionsAsync),
            nameof(IQuickerRpcService.SearchGlobalSubProgramsAsync),
            nameof(IQuickerRpcService.ListGlobalSubProgramsAsync),
            nameof(IQuickerRpcService.GetCompressedSubProgramAsync),
            nameof(IQuickerRpcService.PreflightPublishSharedSubProgramAsync),
            nameof(IQuickerRpcService.GetCompressedActionByIdAsync),
            nameof(IQuickerRpcService.GetActionProgramSourceAsync),
            nameof(IQuickerRpcService.GetCompressedSharedActionAsync),
            nameof(IQuickerRpcService.SearchActionLibraryAsync),
            nameof(IQuickerRpcService.SearchStepRunnersAsync),
            nameof(IQuickerRpcService.ListStepRunnersAsync),
            nameof(IQuickerRpcService.GetStepRunnerDetailAsync),
            nameof(IQuickerRpcService.GetStepRunnerInputContractAsync),
            nameof(IQuickerRpcService.GetStepRunnerUiDetailAsync),
            nameof(IQuickerRpcService.GetActionStepSummariesAsync),
            nameof(IQuickerRpcService.SearchStepQuickInsertAsync),
            nameof(IQuickerRpcService.SearchToolboxModulesAsync),
            nameof(IQuickerRpcService.ReadClipboardSpecialFormatAsync),
            nameof(IQuickerRpcService.SearchFontAwesomeIconsAsync),
            nameof(IQuickerRpcService.SearchFontAwesomeIconsPageAsync),
            nameof(IQuickerRpcService.GetActionResourceCatalogPageAsync),
            nameof(IQuickerRpcService.GetGlobalSubProgramResourceCatalogPageAsync),
            nameof(IQuickerRpcService.ResolveFontAwesomeIconsAsync),
            nameof(IQuickerRpcService.CheckExpressionSyntaxAsync),
            nameof(IQuickerRpcService.ListBrowserTabsAsync),
            nameof(IQuickerRpcService.CheckCSharpScriptSyntaxAsync),
            nameof(IQuickerRpcService.SearchSettingsAsync),
            nameof(IQuickerRpcService.ListSettingsAsync),
            nameof(IQuickerRpcService.GetSettingAsync),
            nameof(IQuickerRpcService.ListSettingsPagesAsync),
            nameof(IQuickerRpcService.ListSettingsDirectLinksAsync),
            nameof(IQuickerRpcService.ResolveSettingsIntentAsync),
            nameof(IQuickerRpcService.ResolveLauncherIntentAsync),
            nameof(IQuickerRpcService.ListTriggersAsync),
            nameof(IQuickerRpcService.ListTriggerEventTypesAsync),
            nameof(IQuickerRpcService.GetSearchIndexStatusAsync),
            nameof(IQuickerRpcService.GetActionDesignerContextAsync),
        };

        /// <summary>
        /// The values are matched against the host's declared list by
        /// QuickerRpcHostBinding.Supports, which compares ordinally, so a host declaring "Settings"
        /// does not satisfy "settings". The indexer initializer lets a repeated key silently
        /// overwrite the earlier value instead of throwing.
        /// </summary>
        private static readonly Dictionary<string, string> Capabilities = new Dictionary<string, string>(StringComparer.Ordinal)
        {
            [nameof(IQuickerRpcService.SearchSettingsAsync)] = "settings",
            [nameof(IQuickerRpcService.ListSettingsAsync)] = "settings",
            [nameof(IQuickerRpcService.GetSettingAsync)] = "settings",
            [nameof(IQuickerRpcService.SetSettingAsync)] = "settings",
            [nameof(IQuickerRpcService.ApplySettingsAsync)] = "settings",
            [nameof(IQuickerRpcService.ListSettingsPagesAsync)] = "settings",
            [nameof(IQuickerRpcService.ListSettingsDirectLinksAsync)] = "settings",
            [nameof(IQuickerRpcService.OpenSettingsUiAsync)] = "settings",
            [nameof(IQuickerRpcService.ResolveSettingsIntentAsync)] = "settings",
            [nameof(IQuickerRpcService.ListTriggersAsync)] = "triggers",
            [nameof(IQuickerRpcService.ListTriggerEventTypesAsync)] = "triggers",
            [nameof(IQuickerRpcService.SaveTriggerAsync)] = "triggers",
            [nameof(IQuickerRpcService.DeleteTriggerAsync)] = "triggers",
            [nameof(IQuickerRpcService.SetTriggerEnabledAsync)] = "triggers",
            [nameof(IQuickerRpcService.GetSearchIndexStatusAsync)] = "search-index",
            [nameof(IQuickerRpcService.RebuildSearchIndexAsync)] = "search-index",
            [nameof(IQuickerRpcService.ExecuteChromeControlAsync)] = "browser",
            [nameof(IQuickerRpcService.ListBrowserTabsAsync)] = "browser",
            [nameof(IQuickerRpcService.ReadClipboardSpecialFormatAsync)] = "clipboard",
            [nameof(IQuickerRpcService.WriteClipboardSpecialFormatAsync)] = "clipboard",
            [nameof(IQuickerRpcService.CheckExpressionSyntaxAsync)] = "expressions",
            [nameof(IQuickerRpcService.ExecuteExpressionAsync)] = "expressions",
            [nameof(IQuickerRpcService.CheckCSharpScriptSyntaxAsync)] = "expressions",
            [nameof(IQuickerRpcService.RunActionTraceAsync)] = "action-trace",
            [nameof(IQuickerRpcService.RunXActionTraceAsync)] = "action-trace",
            [nameof(IQuickerRpcService.RunTextToolAsync)] = "text-tools",
        };

        /// <summary>
        /// Case matters: "pingasync" is not found, so it is treated as a write. A null name is also
        /// not found and counts as a write.
        /// </summary>
        public static bool IsReadOnly(string method) => ReadOnlyMethods.Contains(method);

        /// <summary>
        /// Returns null for any name with no entry, meaning no capability is required. The name
        /// must not be null, because Dictionary.TryGetValue throws ArgumentNullException for a null
        /// key.
        /// </summary>
        public static string Capability(string method) => Capabilities.TryGetValue(method, out var capability) ? capability : null;
    }
}
