/*
 * Lists searchable document kinds and message keys, including one per kind.
 */
namespace BrareVia
{
    enum SearchType { FiscalReceipts, CancelledReceipts, NonFiscal, Reports }
    enum Message { NoData, OperationFailed, TypeFiscalRcepits, TypeCancelledRecepits, TypeNonFiscalDocuments, TypeReports }
}
