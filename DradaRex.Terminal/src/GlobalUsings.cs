// The terminal's ModelBase, TradeItem, Account and BinaryGameType are the trade layer's
// (DradaRex.Trade.Models). They are named one by one: that namespace also holds the phone's
// Symbol, BinarySymbol, SymbolBase, BinaryPosition and TradeItemEventArgs, which the terminal
// has in its own versions (DradaRex.Terminal.Model).
global using ModelBase = DradaRex.Trade.Models.ModelBase;
global using TradeItem = DradaRex.Trade.Models.TradeItem;
global using Account = DradaRex.Trade.Models.Account;
global using BinaryGameType = DradaRex.Trade.Models.BinaryGameType;
