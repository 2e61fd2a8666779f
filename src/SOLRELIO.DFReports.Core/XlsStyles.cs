/*
 * Names cell styles, each pairing a role (plain, table cell, header, footer or group title) with a
 * value kind such as text, int, number or date.
 */
namespace SOLRELIO.DFReports.Core;

public enum XlsStyles
{
    Normal,
    NormalInt,
    NormalNumber,
    NormalDate,
    TableCellText,
    TableCellInt,
    TableCellNumber,
    TableCellDate,
    TableCellCenteredText,
    TableCellRedNumber,
    TableCellGreenNumber,
    HeaderText,
    HeaderInt,
    HeaderNumber,
    HeaderDate,
    FooterText,
    FooterInt,
    FooterNumber,
    FooterDate,
    GroupTitleText
}
