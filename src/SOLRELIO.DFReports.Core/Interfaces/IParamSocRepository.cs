/*
 * Declares a single accessor that returns a ParamSoc instance.
 */
namespace SOLRELIO.DFReports.Core.Interfaces;

public interface IParamSocRepository
{
    ParamSoc Get();
}
