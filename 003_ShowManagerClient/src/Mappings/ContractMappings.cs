/*
 * Sets up the static AutoMapper mapper. One profile maps between the catalogue contracts, the
 * server contracts and the local database rows. A second profile maps rows and exports to the
 * results screens' models and view models. CreateMappings must run before any Mapper.Map call.
 * Inside its initialise callback, the extension-method filter runs first and the two profiles are
 * added after it. Most maps pass MemberList.Source or MemberList.None. These decide which side
 * configuration validation checks for unmapped members: the source side, or no side at all.
 */
using System.Collections.Generic;
using System.Reflection;
using AutoMapper;
using AutoMapper.Configuration;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Model;
using BreedGenderSection = ShowManager.Catalogue.Data.Contracts.BreedGenderSection;
using ShowManager.Client.ViewModel.ResultsMode;
using Dal = ShowManager.Client.Data.DAL;

namespace ShowManager.Client.Mappings
{
    /// <summary>
    /// The AutoMapper maps between the contracts, the local database rows and the view models.
    /// </summary>
    public static class ContractMappings
    {
        /// <summary>
        /// Call this once at startup. The static Mapper throws if Map is used before Initialize has
        /// run.
        /// </summary>
        public static void CreateMappings()
        {
            Mapper.Initialize(cfg =>
            {
                // The cast only works while the configuration holds this property as a
                // List<MethodInfo>.
                KeepPublicSourceExtensionMethods(cfg);
                cfg.AddProfile<ContractMappingProfile>();
                cfg.AddProfile<ViewModelMappingProfile>();
            });
        }

        /// <summary>
        /// AutoMapper 8 offers every extension method of Enumerable to its member matching, the
        /// private ones of newer .NET too; their type constraints make it throw on any type with a
        /// generic interface (IEquatable). Only the public ones are kept.
        /// </summary>
        internal static void KeepPublicSourceExtensionMethods(IMapperConfigurationExpression cfg)
        {
            ((List<MethodInfo>)((IProfileConfiguration)cfg).SourceExtensionMethods).RemoveAll(x => !x.IsPublic);
        }
    }

    /// <summary>
    /// Contract and database row maps.
    /// </summary>
    public class ContractMappingProfile : Profile
    {
        public ContractMappingProfile()
        {
            // The row stores flat IDs taken from the export's nested Dog, Breed, Class and run-off
            // class. AutoMapper guards nulls in these MapFrom member chains, so an entry with no
            // run-off class gets the default ClassIDForRunOff instead of throwing. Id and
            // IsSentToServer are not set by this map.
            CreateMap<EntryExport, Dal.CatalogueEntryResult>()
                .ForMember(d => d.Id, o => o.Ignore())
                .ForMember(d => d.Gender, o => o.MapFrom(s => s.Dog.Gender))
                .ForMember(d => d.BreedID, o => o.MapFrom(s => s.Dog.Breed.BreedID))
                .ForMember(d => d.GroupID, o => o.MapFrom(s => s.Dog.Breed.GroupID))
                .ForMember(d => d.ClassID, o => o.MapFrom(s => s.Class.ClassID))
                .ForMember(d => d.ClassIDForRunOff, o => o.MapFrom(s => s.ClassForRunOff.ClassID))
                .ForMember(d => d.ClassTypeID, o => o.MapFrom(s => s.Class.ClassTypeID))
                .ForMember(d => d.BreedSectionID, o => o.MapFrom(s => s.Class.BreedSectionID))
                .ForMember(d => d.IsSentToServer, o => o.Ignore());

            // The row's ClassTypeID, IsSentToServer and EligibleForCacib are never written from
            // the server contract.
            CreateMap<Blazor.Contracts.CatalogueEntryResult, Dal.CatalogueEntryResult>()
                .ForMember(d => d.ClassTypeID, o => o.Ignore())
                .ForMember(d => d.IsSentToServer, o => o.Ignore())
                .ForMember(d => d.EligibleForCacib, o => o.Ignore());

            // With MemberList.Source, every row member needs a destination. The four row-only
            // members are excused with DoNotValidate. The contract's Id is ignored, so the row's
            // key is not copied into it.
            CreateMap<Dal.CatalogueEntryResult, Blazor.Contracts.CatalogueEntryResult>(MemberList.Source)
                .ForMember(d => d.Id, o => o.Ignore())
                .ForSourceMember(s => s.Id, o => o.DoNotValidate())
                .ForSourceMember(s => s.ClassTypeID, o => o.DoNotValidate())
                .ForSourceMember(s => s.IsSentToServer, o => o.DoNotValidate())
                .ForSourceMember(s => s.EligibleForCacib, o => o.DoNotValidate());
            // This follows the same source-validated pattern: the row's Id and sent flag stay
            // local.
            CreateMap<Dal.BreedGenderSectionResult, Blazor.Contracts.BreedGenderSectionResult>(MemberList.Source)
                .ForSourceMember(s => s.Id, o => o.DoNotValidate())
                .ForSourceMember(s => s.IsSentToServer, o => o.DoNotValidate());

            // Both section sources fill a row, and neither mapping touches IsSentToServer.
            CreateMap<BreedGenderSection, Dal.BreedGenderSectionResult>()
                .ForMember(d => d.IsSentToServer, o => o.Ignore());
            CreateMap<Blazor.Contracts.BreedGenderSectionResult, Dal.BreedGenderSectionResult>()
                .ForMember(d => d.IsSentToServer, o => o.Ignore());

            // Only the row's members are checked; result members with no row counterpart are not
            // validated.
            CreateMap<Dal.CatalogueEntryResult, EventEntryResult>(MemberList.Source);
            // The same exclusions apply as for the server contract, except that EligibleForCacib
            // is not excused here. Validation therefore needs a matching export member for it.
            CreateMap<Dal.CatalogueEntryResult, EntryExport>(MemberList.Source)
                .ForMember(d => d.Id, o => o.Ignore())
                .ForSourceMember(s => s.Id, o => o.DoNotValidate())
                .ForSourceMember(s => s.ClassTypeID, o => o.DoNotValidate())
                .ForSourceMember(s => s.IsSentToServer, o => o.DoNotValidate());

            // ReverseMap adds the row-to-contract direction, so profiles can be read from and
            // written to the database with one definition.
            CreateMap<DocumentProfile, Dal.DocumentProfile>().ReverseMap();
            CreateMap<DocumentFieldSetting, Dal.DocumentFieldSetting>().ReverseMap();

            // The breed name is taken from the nested breed. Show name, state and event date are
            // not set by this map.
            CreateMap<EntryExport, ChallengeCertificateForShow>()
                .ForMember(d => d.BreedName, o => o.MapFrom(s => s.Dog.Breed.BreedName))
                .ForMember(d => d.ShowName, o => o.Ignore())
                .ForMember(d => d.StateName, o => o.Ignore())
                .ForMember(d => d.StateCode, o => o.Ignore())
                .ForMember(d => d.EventDate, o => o.Ignore());

            // The dog of a certificate model (no WPF type in these models).
            CreateMap<Catalogue.Data.Contracts.Dog, Model.Dog>(MemberList.None);
            // With MemberList.None, members match by name without validation; unmatched members
            // keep their defaults.
            CreateMap<Catalogue.Data.Contracts.Breed, Model.Breed>(MemberList.None);
            CreateMap<Catalogue.Data.Contracts.Owner, Model.Owner>(MemberList.None);
            CreateMap<BreedGenderSection, Model.BreedGenderSection>(MemberList.None);
        }
    }

    /// <summary>
    /// Maps to the result screens' models and view models.
    /// </summary>
    public class ViewModelMappingProfile : Profile
    {
        public ViewModelMappingProfile()
        {
            // Only the row's members are validated against the view model.
            CreateMap<Dal.CatalogueEntryResult, CatalogueEntryResultViewModel>(MemberList.Source);
            // What a results screen changed; the row's key and what the screen does not carry are
            // taken from the stored row when it is saved.
            CreateMap<CatalogueEntryResultViewModel, Dal.CatalogueEntryResult>(MemberList.None)
                .ForMember(d => d.Id, o => o.Ignore());
            // Sex, breed, group, class and section as the results rows and screens group them (the
            // dog's and the class's).
            CreateMap<EntryExport, CatalogueEntryViewModel>(MemberList.None)
                .ForMember(d => d.Gender, o => o.MapFrom(s => s.Dog.Gender))
                .ForMember(d => d.DogGenderName, o => o.MapFrom(s => s.Dog.DogGenderName))
                .ForMember(d => d.BreedID, o => o.MapFrom(s => s.Dog.Breed.BreedID))
                .ForMember(d => d.BreedName, o => o.MapFrom(s => s.Dog.Breed.BreedName))
                .ForMember(d => d.GroupID, o => o.MapFrom(s => s.Dog.Breed.GroupID))
                .ForMember(d => d.GroupNumber, o => o.MapFrom(s => s.Dog.Breed.BreedGroup.GroupNumber))
                .ForMember(d => d.ClassID, o => o.MapFrom(s => s.Class.ClassID))
                .ForMember(d => d.ClassIDForRunOff, o => o.MapFrom(s => s.ClassForRunOff.ClassID))
                .ForMember(d => d.ClassName, o => o.MapFrom(s => s.Class.ClassName))
                .ForMember(d => d.ClassShortNameForRunOff, o => o.MapFrom(s => s.ClassForRunOff.ShortName))
                .ForMember(d => d.ClassSpecialsName, o => o.MapFrom(s => s.Class.GroupSpecialsName))
                .ForMember(d => d.BreedSectionID, o => o.MapFrom(s => s.Class.BreedSectionID))
                .ForMember(d => d.EligibleForChallenge, o => o.MapFrom(s => s.Class.IncludeInChallenge))
                .ForMember(d => d.EligibleForQualification, o => o.MapFrom(s => s.EligibleForCacib))
                .ForMember(d => d.ExcludeFromSpecials, o => o.MapFrom(s => s.Class.ExcludeFromSpecials));
            // Members copy by name only, and nothing is validated.
            CreateMap<EntryExport, EntryResult>(MemberList.None);
            // IncludeInNeuterChallenge takes its value from IsNeuterClass. All other members match
            // by name.
            CreateMap<Catalogue.Data.Contracts.Class, Model.Class>(MemberList.None)
                .ForMember(d => d.IncludeInNeuterChallenge, o => o.MapFrom(s => s.IsNeuterClass));
        }
    }
}
