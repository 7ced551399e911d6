/*
 * Wraps another IQuickerRpcService and sends every interface call through one gate, InvokeAsync,
 * which then forwards the call with its arguments unchanged to the inner service. By method name,
 * the gate asks QuickerRpcMethodPolicy whether the call is a write or otherwise needs a verified
 * host, and which capability the bound host must declare. The same class serves both sides of the
 * connection. On the server the gate opens once a GetHostSessionAsync call through this instance
 * returns verified session info. On the client it opens once Bind has supplied a binding.
 * Rejections become a StreamJsonRpc LocalRpcException on the server and a
 * QuickerRpcClientException on the client, and client-side writes that fail in transport are
 * reported as having an unknown result.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.IO.Pipes;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using QuickerRpc.Contracts.Rpc;
using Microsoft.Extensions.Logging;
using StreamJsonRpc;

namespace QuickerRpc.Transport
{
    /// <summary>
    /// Decorator over IQuickerRpcService that adds no operations of its own, so callers can hold it
    /// through the interface wherever the inner service was used; apart from the checks, each
    /// member behaves as the inner service does.
    /// </summary>
    internal sealed class QuickerRpcGuardedService : IQuickerRpcService
    {
        /// <summary>
        /// Every permitted call is forwarded here, and its result or exception reaches the caller
        /// unchanged, except for the client-side write failures that InvokeAsync rewraps.
        /// </summary>
        private readonly IQuickerRpcService inner;
        /// <summary>
        /// Fixed at construction, this picks the side for the whole life of the instance: which
        /// state the host check reads (handshaken and legacyEndpoint, or Binding), whether
        /// GetHostSessionAsync results create a binding, which exception type Failure builds, and
        /// whether transport errors on writes are rewrapped.
        /// </summary>
        private readonly bool server;
        /// <summary>
        /// Read only on the server path of the host check, where true rejects every guarded method
        /// even after a handshake; on the client it has no effect.
        /// </summary>
        private readonly bool legacyEndpoint;
        /// <summary>
        /// Server-side only. Becomes true after a GetHostSessionAsync call on this instance returns
        /// session info and verification does not throw. Nothing resets it.
        /// </summary>
        private bool handshaken;
        /// <summary>
        /// Null until Bind is called or, on the server, until the first successful
        /// GetHostSessionAsync supplies it. Once set it never returns to null, because Bind refuses
        /// a second value and InvokeAsync assigns it only while it is null. While it is null, the
        /// capability check in InvokeAsync is skipped.
        /// </summary>
        public QuickerRpcHostBinding Binding { get; private set; }

        /// <summary>
        /// The defaults give a client-side, non-legacy guard; neither flag can change later, so a
        /// different role needs a new instance.
        /// </summary>
        public QuickerRpcGuardedService(IQuickerRpcService inner, bool server = false, bool legacyEndpoint = false)
        {
            this.inner = inner;
            this.server = server;
            this.legacyEndpoint = legacyEndpoint;
        }

        /// <summary>
        /// Sets the binding once. A second call throws even with the same object, and on the server
        /// it also throws if a handshake has already filled Binding. A binding supplied before the
        /// handshake makes the server skip Verify, since InvokeAsync keeps an existing binding.
        /// </summary>
        internal void Bind(QuickerRpcHostBinding binding)
        {
            if (Binding != null) throw new InvalidOperationException("A connection binding cannot change.");
            Binding = binding;
        }

        /// <summary>
        /// Single gate shared by all interface members. method is the nameof string used as the
        /// policy key, invoke is a deferred call into inner so nothing is sent when a check fails,
        /// and token is the same token the lambda passes on. The checks run in a fixed order
        /// (cancellation, host requirement, capability) and all sit outside the try, so their
        /// exceptions reach the caller as thrown and are never reported as WRITE_RESULT_UNKNOWN.
        /// </summary>
        private async Task<T> InvokeAsync<T>(string method, Func<Task<T>> invoke, CancellationToken token)
        {
            // Rejects an already-cancelled call before any policy lookup or inner call; because it
            // sits outside the try, this OperationCanceledException stays plain even for a client
            // write, since nothing was sent.
            token.ThrowIfCancellationRequested();
            // Anything the policy does not report as read-only counts as a write; this flag
            // decides both whether a verified host is needed and whether transport errors are
            // rewrapped in the catch below.
            var write = !QuickerRpcMethodPolicy.IsReadOnly(method);
            // GetStepRunnerInputContractAsync needs a verified host even when the policy treats it
            // as read-only. The ternary picks the side: the server rejects on a legacy endpoint or
            // before a handshake, and the client rejects while Binding is null. Example: a server
            // instance with legacyEndpoint false and no handshake evaluates false || true, so a
            // write fails with HOST_BINDING_REQUIRED; after GetHostSessionAsync succeeds it
            // evaluates false || false and the call proceeds.
            if ((write || method == nameof(IQuickerRpcService.GetStepRunnerInputContractAsync)) &&
                (server ? legacyEndpoint || !handshaken : Binding == null))
                throw Failure("HOST_BINDING_REQUIRED", "A verified dedicated host connection is required for this operation.");
            // The policy supplies the capability by method name; a null answer means no capability
            // is checked for this call.
            var capability = QuickerRpcMethodPolicy.Capability(method);
            // This is enforced only once a binding exists, so a read-only call made while Binding
            // is still null is not capability-checked. Example: if the binding's Supports returns
            // false for the method's capability, the call fails with HOST_CAPABILITY_UNSUPPORTED,
            // the message names that capability, and inner is never called.
            if (Binding != null && capability != null && !Binding.Supports(capability))
                throw Failure("HOST_CAPABILITY_UNSUPPORTED", "Host does not declare capability: " + capability);
            try
            {
                // ConfigureAwait(false) lets the continuation, including the handshake bookkeeping
                // below, run without returning to the caller's synchronization context.
                var result = await invoke().ConfigureAwait(false);
                // Handshake detection happens only on the server and only for GetHostSessionAsync;
                // a null result fails the pattern match and is returned without recording a
                // handshake.
                if (server && method == nameof(IQuickerRpcService.GetHostSessionAsync) && result is QuickerRpcHostSessionInfo info)
                {
                    // Verify receives the session info together with its own Endpoint, and its
                    // binding is kept. If Verify throws, neither Binding nor handshaken changes
                    // and the exception reaches the caller unwrapped, because the catch filter
                    // requires the client side. When Bind already set a binding, Verify is not
                    // called at all.
                    if (Binding == null) Binding = QuickerRpcHostDiscovery.Verify(info, info.Endpoint);
                    // Set after the binding step so that a failed verification leaves guarded
                    // methods closed; once true, it opens them for the rest of this instance's
                    // life unless legacyEndpoint is set.
                    handshaken = true;
                }
                // The result is returned unchanged on both sides; only the handshake state above
                // depends on it.
                return result;
            }
            catch (Exception ex) when (!server && write &&
                (ex is IOException || ex is ConnectionLostException || ex is OperationCanceledException || ex is ObjectDisposedException))
            {
                // Applies only on the client, only to write methods, and only to transport-level
                // failures: IOException, StreamJsonRpc's ConnectionLostException,
                // ObjectDisposedException and OperationCanceledException, which also covers
                // TaskCanceledException. The request may have reached the host before the failure,
                // so the caller gets a WRITE_RESULT_UNKNOWN QuickerRpcClientException carrying the
                // original message text rather than an error that invites a blind retry. Other
                // exceptions, and every exception on reads or on the server, pass through
                // unchanged.
                throw new QuickerRpcClientException("WRITE_RESULT_UNKNOWN",
                    "The operation may have been sent; its result is unknown. Inspect the bound host before retrying. " + ex.Message);
            }
        }

        /// <summary>
        /// Builds the rejection for the current side without throwing it; callers write throw
        /// Failure(...). On the server, StreamJsonRpc turns a thrown LocalRpcException into a
        /// JSON-RPC error, here with error code 1001 and data holding the code string and retryable
        /// false, so the code string travels to the remote caller in the error data.
        /// </summary>
        private Exception Failure(string code, string message)
        {
            return server
                ? new LocalRpcException(message) { ErrorCode = 1001, ErrorData = new { code = code, retryable = false } }
                : new QuickerRpcClientException(code, message);
        }

        /// <summary>
        /// Every member from here on follows one pattern. nameof supplies the policy key, the
        /// lambda captures the arguments and delays the inner call until the checks pass, and the
        /// same token goes to both InvokeAsync and inner. Renaming a method therefore changes the
        /// key that QuickerRpcMethodPolicy receives.
        /// </summary>
        public Task<string> PingAsync(CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(PingAsync), () => inner.PingAsync(cancellationToken), cancellationToken);
        public Task<int> GetProtocolVersionAsync(CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(GetProtocolVersionAsync), () => inner.GetProtocolVersionAsync(cancellationToken), cancellationToken);
        /// <summary>
        /// On the server this call is the handshake: a session-info result is verified (or an
        /// existing binding is kept), which opens the guarded methods. On the client it only
        /// forwards, and the policy checks it like any other method.
        /// </summary>
        public Task<QuickerRpcHostSessionInfo> GetHostSessionAsync(CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(GetHostSessionAsync), () => inner.GetHostSessionAsync(cancellationToken), cancellationToken);
        public Task<QuickerRpcAccountInfo> GetQuickerAccountAsync(CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(GetQuickerAccountAsync), () => inner.GetQuickerAccountAsync(cancellationToken), cancellationToken);
        public Task<QuickerRpcWebSessionInfo> GetQuickerWebSessionAsync(CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(GetQuickerWebSessionAsync), () => inner.GetQuickerWebSessionAsync(cancellationToken), cancellationToken);
        /// <summary>
        /// If the policy classes this method as a write, a client without Bind is rejected before
        /// actionId is sent, and a connection lost during the call surfaces as
        /// WRITE_RESULT_UNKNOWN.
        /// </summary>
        public Task<QuickerRpcActionUpdateResult> UpdateSharedActionAsync(string actionId, string changeLog = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(UpdateSharedActionAsync), () => inner.UpdateSharedActionAsync(actionId, changeLog, cancellationToken), cancellationToken);
        public Task<QuickerRpcActionPublishResult> PublishSharedActionAsync(string actionId, QuickerRpcActionPublishRequest request, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(PublishSharedActionAsync), () => inner.PublishSharedActionAsync(actionId, request, cancellationToken), cancellationToken);
        /// <summary>
        /// Preflight and publish share the request type but are separate policy keys, so each gets
        /// its own read-only and capability decision.
        /// </summary>
        public Task<QuickerRpcActionPublishPreflightResult> PreflightPublishSharedActionAsync(string actionId, QuickerRpcActionPublishRequest request, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(PreflightPublishSharedActionAsync), () => inner.PreflightPublishSharedActionAsync(actionId, request, cancellationToken), cancellationToken);
        public Task<QuickerRpcActionDocResult> GetSharedActionDetailHtmlAsync(string idOrSharedId, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(GetSharedActionDetailHtmlAsync), () => inner.GetSharedActionDetailHtmlAsync(idOrSharedId, cancellationToken), cancellationToken);
        public Task<QuickerRpcActionDocResult> SetSharedActionDetailHtmlAsync(string idOrSharedId, string htmlContent, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(SetSharedActionDetailHtmlAsync), () => inner.SetSharedActionDetailHtmlAsync(idOrSharedId, htmlContent, cancellationToken), cancellationToken);
        public Task<QuickerRpcActionDocResult> SubmitSharedActionForReviewAsync(string idOrSharedId, string htmlContent = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(SubmitSharedActionForReviewAsync), () => inner.SubmitSharedActionForReviewAsync(idOrSharedId, htmlContent, cancellationToken), cancellationToken);
        public Task<string> ProbeSharedActionDetailApisAsync(string idOrSharedId, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ProbeSharedActionDetailApisAsync), () => inner.ProbeSharedActionDetailApisAsync(idOrSharedId, cancellationToken), cancellationToken);
        public Task<QuickerRpcSharedInfoWebSessionResult> PrepareSharedInfoWebSessionAsync(string idOrSharedId, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(PrepareSharedInfoWebSessionAsync), () => inner.PrepareSharedInfoWebSessionAsync(idOrSharedId, cancellationToken), cancellationToken);
        /// <summary>
        /// The default values written here apply only when the call's static type is this class; a
        /// call through IQuickerRpcService uses the interface's defaults, and either way the value
        /// is forwarded unchanged.
        /// </summary>
        public Task<QuickerRpcSearchActionSummariesResult> SearchActionSummariesAsync(string query, int maxResults = 30, string scope = null, string sort = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(SearchActionSummariesAsync), () => inner.SearchActionSummariesAsync(query, maxResults, scope, sort, cancellationToken), cancellationToken);
        public Task<QuickerRpcActionSearchResult> SearchActionsAsync(string query, int maxCount = 20, string scope = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(SearchActionsAsync), () => inner.SearchActionsAsync(query, maxCount, scope, cancellationToken), cancellationToken);
        public Task<QuickerRpcSubProgramSearchResult> SearchGlobalSubProgramsAsync(string query, int maxCount = 20, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(SearchGlobalSubProgramsAsync), () => inner.SearchGlobalSubProgramsAsync(query, maxCount, cancellationToken), cancellationToken);
        public Task<QuickerRpcSubProgramSearchResult> ListGlobalSubProgramsAsync(string query, int maxCount = 30, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ListGlobalSubProgramsAsync), () => inner.ListGlobalSubProgramsAsync(query, maxCount, cancellationToken), cancellationToken);
        public Task<QuickerRpcCreateSubProgramResult> CreateGlobalSubProgramAsync(string name, string description = null, string icon = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(CreateGlobalSubProgramAsync), () => inner.CreateGlobalSubProgramAsync(name, description, icon, cancellationToken), cancellationToken);
        public Task<QuickerRpcGetCompressedSubProgramResult> GetCompressedSubProgramAsync(string subProgramIdOrName, string returnMode = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(GetCompressedSubProgramAsync), () => inner.GetCompressedSubProgramAsync(subProgramIdOrName, returnMode, cancellationToken), cancellationToken);
        /// <summary>
        /// The guard does not read expectedEditVersion or force; both are forwarded unchanged, so
        /// any edit-version handling belongs to the inner service.
        /// </summary>
        public Task<QuickerRpcApplySubProgramPatchResult> ApplySubProgramPatchAsync(string subProgramIdOrName, string patchJson, long? expectedEditVersion = null, bool force = false, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ApplySubProgramPatchAsync), () => inner.ApplySubProgramPatchAsync(subProgramIdOrName, patchJson, expectedEditVersion, force, cancellationToken), cancellationToken);
        public Task<QuickerRpcApplySubProgramPatchResult> ApplyProgramToSubProgramAsync(string subProgramIdOrName, string programJson, long? expectedEditVersion = null, bool force = false, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ApplyProgramToSubProgramAsync), () => inner.ApplyProgramToSubProgramAsync(subProgramIdOrName, programJson, expectedEditVersion, force, cancellationToken), cancellationToken);
        public Task<QuickerRpcActionPublishResult> PublishSharedSubProgramAsync(string subProgramIdOrName, QuickerRpcActionPublishRequest request, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(PublishSharedSubProgramAsync), () => inner.PublishSharedSubProgramAsync(subProgramIdOrName, request, cancellationToken), cancellationToken);
        public Task<QuickerRpcActionPublishPreflightResult> PreflightPublishSharedSubProgramAsync(string subProgramIdOrName, QuickerRpcActionPublishRequest request, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(PreflightPublishSharedSubProgramAsync), () => inner.PreflightPublishSharedSubProgramAsync(subProgramIdOrName, request, cancellationToken), cancellationToken);
        public Task<QuickerRpcActionUpdateResult> UpdateSharedSubProgramAsync(string subProgramIdOrName, string changeLog = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(UpdateSharedSubProgramAsync), () => inner.UpdateSharedSubProgramAsync(subProgramIdOrName, changeLog, cancellationToken), cancellationToken);
        public Task<QuickerRpcActionUpdateResult> EditGlobalSubProgramAsync(string subProgramIdOrName, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(EditGlobalSubProgramAsync), () => inner.EditGlobalSubProgramAsync(subProgramIdOrName, cancellationToken), cancellationToken);
        public Task<QuickerRpcActionUpdateResult> DeleteGlobalSubProgramAsync(string subProgramIdOrName, bool skipConfirm = true, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(DeleteGlobalSubProgramAsync), () => inner.DeleteGlobalSubProgramAsync(subProgramIdOrName, skipConfirm, cancellationToken), cancellationToken);
        public Task<QuickerRpcActionUpdateResult> DeleteActionAsync(string actionId, bool showConfirm = false, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(DeleteActionAsync), () => inner.DeleteActionAsync(actionId, showConfirm, cancellationToken), cancellationToken);
        public Task<QuickerRpcMoveActionResult> MoveActionAsync(string actionId, string targetProfile, int? targetRow = null, int? targetCol = null, bool allowSwap = false, string onNoEmptySlot = null, string onOccupiedSlot = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(MoveActionAsync), () => inner.MoveActionAsync(actionId, targetProfile, targetRow, targetCol, allowSwap, onNoEmptySlot, onOccupiedSlot, cancellationToken), cancellationToken);
        public Task<QuickerRpcCreateGlobalProfilesResult> CreateGlobalProfilesAsync(int count = 1, bool insertAfterFirstPage = false, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(CreateGlobalProfilesAsync), () => inner.CreateGlobalProfilesAsync(count, insertAfterFirstPage, cancellationToken), cancellationToken);
        public Task<QuickerRpcCreateGlobalProfilesResult> ReorderGlobalProfilesAfterFirstAsync(IReadOnlyList<string> profileIds, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ReorderGlobalProfilesAfterFirstAsync), () => inner.ReorderGlobalProfilesAfterFirstAsync(profileIds, cancellationToken), cancellationToken);
        public Task<QuickerRpcDeleteProfileResult> DeleteEmptyProfilesAsync(IReadOnlyList<string> profileIdsOrNames, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(DeleteEmptyProfilesAsync), () => inner.DeleteEmptyProfilesAsync(profileIdsOrNames, cancellationToken), cancellationToken);
        public Task<QuickerRpcDeleteProfileResult> PruneEmptyProfilesAsync(string scope, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(PruneEmptyProfilesAsync), () => inner.PruneEmptyProfilesAsync(scope, cancellationToken), cancellationToken);
        public Task<QuickerRpcCreateVirtualProcessResult> EnsureVirtualProcessAsync(string exeFile, string displayName, string profileNamePrefix, string collectSubProgramName = null, bool dedicatedSubProgramOnly = true, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(EnsureVirtualProcessAsync), () => inner.EnsureVirtualProcessAsync(exeFile, displayName, profileNamePrefix, collectSubProgramName, dedicatedSubProgramOnly, cancellationToken), cancellationToken);
        public Task<QuickerRpcCreateActionResult> CreateActionAsync(string title = null, string description = null, string icon = null, string profileId = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(CreateActionAsync), () => inner.CreateActionAsync(title, description, icon, profileId, cancellationToken), cancellationToken);
        public Task<QuickerRpcActionUpdateResult> EditActionAsync(string actionId, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(EditActionAsync), () => inner.EditActionAsync(actionId, cancellationToken), cancellationToken);
        public Task<QuickerRpcActionRunResult> RunActionAsync(string actionId, string inputParam = null, bool enableDebugging = false, bool waitForComplete = false, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(RunActionAsync), () => inner.RunActionAsync(actionId, inputParam, enableDebugging, waitForComplete, cancellationToken), cancellationToken);
        /// <summary>
        /// The progress sink goes straight to inner, so trace events come only from inner's
        /// reporting; when a guard check fails, inner is never called and no event is reported.
        /// </summary>
        public Task<QuickerRpcActionTraceRunResult> RunActionTraceAsync(string actionId, string inputParam = null, IProgress<QuickerRpcActionTraceEvent> progress = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(RunActionTraceAsync), () => inner.RunActionTraceAsync(actionId, inputParam, progress, cancellationToken), cancellationToken);
        public Task<QuickerRpcActionTraceRunResult> RunXActionTraceAsync(string xActionJson, string inputParam = null, IProgress<QuickerRpcActionTraceEvent> progress = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(RunXActionTraceAsync), () => inner.RunXActionTraceAsync(xActionJson, inputParam, progress, cancellationToken), cancellationToken);
        public Task<QuickerRpcFloatActionResult> FloatActionAsync(string actionId, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(FloatActionAsync), () => inner.FloatActionAsync(actionId, cancellationToken), cancellationToken);
        public Task<QuickerRpcSubProgramVariableEditResult> EditGlobalSubProgramVariableAsync(string subProgramIdOrName, string variableKey, string defaultValue, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(EditGlobalSubProgramVariableAsync), () => inner.EditGlobalSubProgramVariableAsync(subProgramIdOrName, variableKey, defaultValue, cancellationToken), cancellationToken);
        public Task<QuickerRpcGetCompressedActionResult> GetCompressedActionByIdAsync(string actionId, string returnMode = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(GetCompressedActionByIdAsync), () => inner.GetCompressedActionByIdAsync(actionId, returnMode, cancellationToken), cancellationToken);
        public Task<QuickerRpcGetActionProgramSourceResult> GetActionProgramSourceAsync(string actionId, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(GetActionProgramSourceAsync), () => inner.GetActionProgramSourceAsync(actionId, cancellationToken), cancellationToken);
        public Task<QuickerRpcApplyXActionResult> ApplyActionProgramSourceAsync(string actionId, string bodyJson, long? expectedEditVersion = null, bool force = false, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ApplyActionProgramSourceAsync), () => inner.ApplyActionProgramSourceAsync(actionId, bodyJson, expectedEditVersion, force, cancellationToken), cancellationToken);
        public Task<QuickerRpcApplyXActionResult> ApplyActionProgramSourceWithStorageAsync(string actionId, string bodyJson, QuickerRpcActionStorageIdentity storageIdentity, long? expectedEditVersion = null, bool force = false, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ApplyActionProgramSourceWithStorageAsync), () => inner.ApplyActionProgramSourceWithStorageAsync(actionId, bodyJson, storageIdentity, expectedEditVersion, force, cancellationToken), cancellationToken);
        public Task<QuickerRpcGetCompressedSharedActionResult> GetCompressedSharedActionAsync(string sharedActionId, string returnMode = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(GetCompressedSharedActionAsync), () => inner.GetCompressedSharedActionAsync(sharedActionId, returnMode, cancellationToken), cancellationToken);
        public Task<QuickerRpcSearchActionLibraryResult> SearchActionLibraryAsync(string keyword, int page = 1, int? days = null, int maxResults = 20, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(SearchActionLibraryAsync), () => inner.SearchActionLibraryAsync(keyword, page, days, maxResults, cancellationToken), cancellationToken);
        public Task<QuickerRpcApplyXActionResult> ApplyXActionToActionAsync(string actionId, string xActionJson, long? expectedEditVersion = null, bool force = false, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ApplyXActionToActionAsync), () => inner.ApplyXActionToActionAsync(actionId, xActionJson, expectedEditVersion, force, cancellationToken), cancellationToken);
        public Task<QuickerRpcApplyActionPatchResult> ApplyActionPatchToActionAsync(string actionId, string patchJson, long? expectedEditVersion = null, bool force = false, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ApplyActionPatchToActionAsync), () => inner.ApplyActionPatchToActionAsync(actionId, patchJson, expectedEditVersion, force, cancellationToken), cancellationToken);
        public Task<QuickerRpcUpdateActionMetadataResult> UpdateActionMetadataAsync(string actionId, string title = null, string description = null, string icon = null, string contextMenuData = null, long? expectedEditVersion = null, bool force = false, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(UpdateActionMetadataAsync), () => inner.UpdateActionMetadataAsync(actionId, title, description, icon, contextMenuData, expectedEditVersion, force, cancellationToken), cancellationToken);
        public Task<QuickerRpcSearchStepRunnersResult> SearchStepRunnersAsync(string keyword, int? maxResults = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(SearchStepRunnersAsync), () => inner.SearchStepRunnersAsync(keyword, maxResults, cancellationToken), cancellationToken);
        public Task<QuickerRpcSearchStepRunnersResult> ListStepRunnersAsync(int? maxResults = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ListStepRunnersAsync), () => inner.ListStepRunnersAsync(maxResults, cancellationToken), cancellationToken);
        public Task<QuickerRpcStepRunnerDetailResult> GetStepRunnerDetailAsync(string stepRunnerKey, string controlFieldValue = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(GetStepRunnerDetailAsync), () => inner.GetStepRunnerDetailAsync(stepRunnerKey, controlFieldValue, cancellationToken), cancellationToken);
        /// <summary>
        /// This is the one method that needs a verified host whatever the policy's read-only
        /// answer, through the explicit name test in InvokeAsync. On the server it fails before the
        /// handshake, and it always fails on a legacy endpoint.
        /// </summary>
        public Task<QuickerRpcStepRunnerInputContractResult> GetStepRunnerInputContractAsync(QuickerRpcStepRunnerInputContractRequest request, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(GetStepRunnerInputContractAsync), () => inner.GetStepRunnerInputContractAsync(request, cancellationToken), cancellationToken);
        public Task<QuickerRpcStepRunnerDetailResult> GetStepRunnerUiDetailAsync(string stepRunnerKey, string controlFieldValue = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(GetStepRunnerUiDetailAsync), () => inner.GetStepRunnerUiDetailAsync(stepRunnerKey, controlFieldValue, cancellationToken), cancellationToken);
        public Task<QuickerRpcActionStepSummariesResult> GetActionStepSummariesAsync(IList<QuickerRpcActionStepSummaryInput> steps, string embeddedSubProgramsJson = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(GetActionStepSummariesAsync), () => inner.GetActionStepSummariesAsync(steps, embeddedSubProgramsJson, cancellationToken), cancellationToken);
        public Task<QuickerRpcDesignerSearchPageResult> SearchStepQuickInsertAsync(string keyword, int skip, IList<QuickerRpcQuickInsertSubProgramInput> subPrograms, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(SearchStepQuickInsertAsync), () => inner.SearchStepQuickInsertAsync(keyword, skip, subPrograms, cancellationToken), cancellationToken);
        public Task<QuickerRpcDesignerSearchPageResult> SearchToolboxModulesAsync(string keyword, int skip, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(SearchToolboxModulesAsync), () => inner.SearchToolboxModulesAsync(keyword, skip, cancellationToken), cancellationToken);
        public Task<QuickerRpcClipboardSpecialFormatReadResult> ReadClipboardSpecialFormatAsync(string format, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ReadClipboardSpecialFormatAsync), () => inner.ReadClipboardSpecialFormatAsync(format, cancellationToken), cancellationToken);
        public Task<QuickerRpcClipboardSpecialFormatWriteResult> WriteClipboardSpecialFormatAsync(string format, string text, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(WriteClipboardSpecialFormatAsync), () => inner.WriteClipboardSpecialFormatAsync(format, text, cancellationToken), cancellationToken);
        public Task<QuickerRpcSearchFontAwesomeIconsResult> SearchFontAwesomeIconsAsync(string query, int maxResults = 40, bool expand = false, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(SearchFontAwesomeIconsAsync), () => inner.SearchFontAwesomeIconsAsync(query, maxResults, expand, cancellationToken), cancellationToken);
        public Task<QuickerRpcFontAwesomePageResult> SearchFontAwesomeIconsPageAsync(string query, string style, int skip = 0, int take = 96, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(SearchFontAwesomeIconsPageAsync), () => inner.SearchFontAwesomeIconsPageAsync(query, style, skip, take, cancellationToken), cancellationToken);
        public Task<QuickerRpcResourceCatalogPageResult> GetActionResourceCatalogPageAsync(QuickerRpcResourceCatalogPageRequest request, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(GetActionResourceCatalogPageAsync), () => inner.GetActionResourceCatalogPageAsync(request, cancellationToken), cancellationToken);
        public Task<QuickerRpcResourceCatalogPageResult> GetGlobalSubProgramResourceCatalogPageAsync(QuickerRpcResourceCatalogPageRequest request, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(GetGlobalSubProgramResourceCatalogPageAsync), () => inner.GetGlobalSubProgramResourceCatalogPageAsync(request, cancellationToken), cancellationToken);
        public Task<QuickerRpcResolveFontAwesomeIconsResult> ResolveFontAwesomeIconsAsync(IList<string> specs, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ResolveFontAwesomeIconsAsync), () => inner.ResolveFontAwesomeIconsAsync(specs, cancellationToken), cancellationToken);
        public Task<QuickerRpcCodeSyntaxCheckResult> CheckExpressionSyntaxAsync(string code, IDictionary<string, string> variableTypes = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(CheckExpressionSyntaxAsync), () => inner.CheckExpressionSyntaxAsync(code, variableTypes, cancellationToken), cancellationToken);
        public Task<QuickerRpcExpressionExecuteResult> ExecuteExpressionAsync(string code, string variablesJson = null, bool onUiThread = false, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ExecuteExpressionAsync), () => inner.ExecuteExpressionAsync(code, variablesJson, onUiThread, cancellationToken), cancellationToken);
        public Task<QuickerRpcChromeControlResult> ExecuteChromeControlAsync(string operation, string parametersJson = null, string sessionId = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ExecuteChromeControlAsync), () => inner.ExecuteChromeControlAsync(operation, parametersJson, sessionId, cancellationToken), cancellationToken);
        /// <summary>
        /// Parameterless calls still pass through every check, so any capability the policy names
        /// for this method is enforced once a binding exists.
        /// </summary>
        public Task<QuickerRpcChromeControlTabsResult> ListBrowserTabsAsync(CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ListBrowserTabsAsync), () => inner.ListBrowserTabsAsync(cancellationToken), cancellationToken);
        public Task<QuickerRpcCodeSyntaxCheckResult> CheckCSharpScriptSyntaxAsync(string code, string references = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(CheckCSharpScriptSyntaxAsync), () => inner.CheckCSharpScriptSyntaxAsync(code, references, cancellationToken), cancellationToken);
        public Task<QuickerRpcSearchSettingsResult> SearchSettingsAsync(string query, int maxResults = 30, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(SearchSettingsAsync), () => inner.SearchSettingsAsync(query, maxResults, cancellationToken), cancellationToken);
        public Task<QuickerRpcListSettingsResult> ListSettingsAsync(string scope = null, int maxResults = 100, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ListSettingsAsync), () => inner.ListSettingsAsync(scope, maxResults, cancellationToken), cancellationToken);
        public Task<QuickerRpcGetSettingResult> GetSettingAsync(string key, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(GetSettingAsync), () => inner.GetSettingAsync(key, cancellationToken), cancellationToken);
        public Task<QuickerRpcSetSettingResult> SetSettingAsync(string key, string value, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(SetSettingAsync), () => inner.SetSettingAsync(key, value, cancellationToken), cancellationToken);
        public Task<QuickerRpcApplySettingsResult> ApplySettingsAsync(IList<QuickerRpcSettingChangeItem> changes, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ApplySettingsAsync), () => inner.ApplySettingsAsync(changes, cancellationToken), cancellationToken);
        public Task<QuickerRpcListSettingsPagesResult> ListSettingsPagesAsync(CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ListSettingsPagesAsync), () => inner.ListSettingsPagesAsync(cancellationToken), cancellationToken);
        public Task<QuickerRpcListSettingsDirectLinksResult> ListSettingsDirectLinksAsync(CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ListSettingsDirectLinksAsync), () => inner.ListSettingsDirectLinksAsync(cancellationToken), cancellationToken);
        public Task<QuickerRpcOpenSettingsUiResult> OpenSettingsUiAsync(string target, string exeFile = null, string searchText = null, string query = null, string settingKey = null, string preset = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(OpenSettingsUiAsync), () => inner.OpenSettingsUiAsync(target, exeFile, searchText, query, settingKey, preset, cancellationToken), cancellationToken);
        public Task<QuickerRpcResolveSettingsIntentResult> ResolveSettingsIntentAsync(string query = null, string settingKey = null, string preset = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ResolveSettingsIntentAsync), () => inner.ResolveSettingsIntentAsync(query, settingKey, preset, cancellationToken), cancellationToken);
        public Task<QuickerRpcResolveLauncherIntentResult> ResolveLauncherIntentAsync(string query, int maxResults = 12, string scopes = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ResolveLauncherIntentAsync), () => inner.ResolveLauncherIntentAsync(query, maxResults, scopes, cancellationToken), cancellationToken);
        public Task<QuickerRpcTriggerListResult> ListTriggersAsync(string query = null, string eventType = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ListTriggersAsync), () => inner.ListTriggersAsync(query, eventType, cancellationToken), cancellationToken);
        public Task<QuickerRpcTriggerEventTypesResult> ListTriggerEventTypesAsync(string eventType = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(ListTriggerEventTypesAsync), () => inner.ListTriggerEventTypesAsync(eventType, cancellationToken), cancellationToken);
        public Task<QuickerRpcTriggerSaveResult> SaveTriggerAsync(QuickerRpcTriggerTaskInfo task, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(SaveTriggerAsync), () => inner.SaveTriggerAsync(task, cancellationToken), cancellationToken);
        public Task<QuickerRpcTriggerDeleteResult> DeleteTriggerAsync(string id, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(DeleteTriggerAsync), () => inner.DeleteTriggerAsync(id, cancellationToken), cancellationToken);
        public Task<QuickerRpcTriggerSaveResult> SetTriggerEnabledAsync(string id, bool enabled, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(SetTriggerEnabledAsync), () => inner.SetTriggerEnabledAsync(id, enabled, cancellationToken), cancellationToken);
        public Task<QuickerRpcSearchIndexStatusResult> GetSearchIndexStatusAsync(CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(GetSearchIndexStatusAsync), () => inner.GetSearchIndexStatusAsync(cancellationToken), cancellationToken);
        public Task<QuickerRpcSearchIndexRebuildResult> RebuildSearchIndexAsync(string region = null, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(RebuildSearchIndexAsync), () => inner.RebuildSearchIndexAsync(region, cancellationToken), cancellationToken);
        public Task<QuickerRpcDesignerContextResult> GetActionDesignerContextAsync(bool includeXAction = false, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(GetActionDesignerContextAsync), () => inner.GetActionDesignerContextAsync(includeXAction, cancellationToken), cancellationToken);
        /// <summary>
        /// timeoutSeconds is forwarded only to inner; InvokeAsync applies no timeout of its own,
        /// and its only early stop is the cancellation check before the call.
        /// </summary>
        public Task<QuickerRpcTextToolRunResult> RunTextToolAsync(string toolId, string currentValue = null, int timeoutSeconds = 300, CancellationToken cancellationToken = default(CancellationToken)) => InvokeAsync(nameof(RunTextToolAsync), () => inner.RunTextToolAsync(toolId, currentValue, timeoutSeconds, cancellationToken), cancellationToken);
    }
}
