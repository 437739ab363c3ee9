/*
 * Registers AutoMapper maps between service DTOs and the account, debit card, transaction and
 * transfer models. Response DTOs that wrap a list are turned into enumerables by mapping their
 * inner collection through the element maps registered here. History request maps fill paging,
 * date and filter values with constants instead of reading them from the request.
 */
using System.Collections.Generic;

using AutoMapper;

using Library.Accounts.TransactionHistory;
using Library.Accounts.Transfers;

namespace Library.Accounts
{
    public sealed class AccountsMapperProfile : Profile
    {
        public AccountsMapperProfile()
        {
            CreateMap<ZalroVoAccountBalanceDto, ZalroVoAccount>();
            // The converter calls the context's mapper, so the element map above must be registered
            // in the same configuration for the list to map.
            CreateMap<ZalroVoBalancesDto, IEnumerable<ZalroVoAccount>>().ConvertUsing((dto, _, ctx) => ctx.Mapper.Map<IEnumerable<ZalroVoAccount>>(dto.ZalroVoBalances));

            // ZalroVoAccountNumber is ignored so configuration validation passes; the caller must
            // set it after mapping.
            CreateMap<DebitCardBalanceDto, DebitCard>()
                .ForMember(d => d.Balance, m => m.MapFrom(s => s.AvailableBalance))
                .ForMember(d => d.ZalroVoAccountNumber, m => m.Ignore());

            // Each account history request asks for page "1" of "50" entries with filter "all",
            // passed as strings; other members map by matching names.
            CreateMap<AccountHistoryRequest, AccountHistoryRequestDto>()
                .ForMember(d => d.Quantity, m => m.MapFrom(_ => "50"))
                .ForMember(d => d.Filter, m => m.MapFrom(_ => "all"))
                .ForMember(d => d.Page, m => m.MapFrom(_ => "1"));

            // These explicit maps connect differently named DTO members to Transaction, so the
            // account history list conversion below depends on them.
            CreateMap<ZalroVoTransactionDto, Transaction>()
                .ForMember(d => d.Id, m => m.MapFrom(s => s.TransactionId))
                .ForMember(d => d.Date, m => m.MapFrom(s => s.ExecutionDate))
                .ForMember(d => d.Status, m => m.MapFrom(s => s.TransactionStatus))
                .ForMember(d => d.Type, m => m.MapFrom(s => s.TransactionType))
                .ForMember(d => d.Amount, m => m.MapFrom(s => s.Amount));

            // Works like the balances conversion: the wrapper's Transactions list is mapped
            // element by element using the ZalroVoTransactionDto map above.
            CreateMap<ZalroVoAccountHistoryDto, IEnumerable<Transaction>>().ConvertUsing((dto, _, ctx) => ctx.Mapper.Map<IEnumerable<Transaction>>(dto.Transactions));

            // The 1900 to 2100 date range, written as strings, spans all plausible dates, so only
            // the record count of 50 and the "all" filter narrow the request.
            CreateMap<DebitCardHistoryRequest, DebitCardHistoryRequestDto>()
                .ForMember(d => d.AccountNumber, m => m.MapFrom(s => s.ZalroVoAccountNumber))
                .ForMember(d => d.NumberOfRecords, m => m.MapFrom(_ => 50))
                .ForMember(d => d.FromDate, m => m.MapFrom(_ => "1900-01-01"))
                .ForMember(d => d.ToDate, m => m.MapFrom(_ => "2100-01-01"))
                .ForMember(d => d.Filter, m => m.MapFrom(_ => "all"));

            // Debit card transactions take their Id from ReferenceNumber.
            CreateMap<DebitCardTransactionDto, Transaction>()
                .ForMember(d => d.Id, m => m.MapFrom(s => s.ReferenceNumber))
                .ForMember(d => d.Status, m => m.MapFrom(s => s.TransactionStatus))
                .ForMember(d => d.Type, m => m.MapFrom(s => s.TransactionType))
                .ForMember(d => d.Amount, m => m.MapFrom(s => s.Amount));

            CreateMap<DebitCardHistoryDto, IEnumerable<Transaction>>().ConvertUsing((dto, _, ctx) => ctx.Mapper.Map<IEnumerable<Transaction>>(dto.Transactions));

            // NoFee is set to true on every mapped transfer, whatever the request holds.
            CreateMap<TransferRequest, TransferRequestDto>()
                .ForMember(d => d.NoFee, m => m.MapFrom(_ => true));
        }
    }
}
