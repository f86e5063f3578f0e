using AutoMapper;
using ShowManager.Catalogue.Data.Contracts;
using ShowManager.Client.Model;
using ShowManager.Client.ViewModel.ResultsMode;
using Dal = ShowManager.Client.Data.DAL;

namespace ShowManager.Client.Mappings
{
    /// <summary>
    /// The AutoMapper maps between the contracts, the local database rows and the view models.
    /// </summary>
    public static class ContractMappings
    {
        public static void CreateMappings()
        {
            Mapper.Initialize(cfg =>
            {
                cfg.AddProfile<ContractMappingProfile>();
                cfg.AddProfile<ViewModelMappingProfile>();
            });
        }
    }

    /// <summary>
    /// Contract and database row maps.
    /// </summary>
    public class ContractMappingProfile : Profile
    {
        public ContractMappingProfile()
        {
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

            CreateMap<Blazor.Contracts.CatalogueEntryResult, Dal.CatalogueEntryResult>()
                .ForMember(d => d.ClassTypeID, o => o.Ignore())
                .ForMember(d => d.IsSentToServer, o => o.Ignore())
                .ForMember(d => d.EligibleForCacib, o => o.Ignore());

            CreateMap<BreedGenderSection, Dal.BreedGenderSectionResult>()
                .ForMember(d => d.IsSentToServer, o => o.Ignore());
            CreateMap<Blazor.Contracts.BreedGenderSectionResult, Dal.BreedGenderSectionResult>()
                .ForMember(d => d.IsSentToServer, o => o.Ignore());

            CreateMap<Dal.CatalogueEntryResult, EventEntryResult>(MemberList.Source);

            CreateMap<DocumentProfile, Dal.DocumentProfile>().ReverseMap();
            CreateMap<DocumentFieldSetting, Dal.DocumentFieldSetting>().ReverseMap();

            CreateMap<EntryExport, ChallengeCertificateForShow>()
                .ForMember(d => d.BreedName, o => o.MapFrom(s => s.Dog.Breed.BreedName))
                .ForMember(d => d.ShowName, o => o.Ignore())
                .ForMember(d => d.StateName, o => o.Ignore())
                .ForMember(d => d.StateCode, o => o.Ignore())
                .ForMember(d => d.EventDate, o => o.Ignore());
        }
    }

    /// <summary>
    /// Maps to the result screens' models and view models.
    /// </summary>
    public class ViewModelMappingProfile : Profile
    {
        public ViewModelMappingProfile()
        {
            CreateMap<Dal.CatalogueEntryResult, CatalogueEntryResultViewModel>(MemberList.Source);
            CreateMap<EntryExport, CatalogueEntryViewModel>(MemberList.None);
            CreateMap<EntryExport, EntryResult>(MemberList.None);
            CreateMap<Dog, Model.Dog>(MemberList.None);
            CreateMap<Breed, Model.Breed>(MemberList.None);
            CreateMap<Class, Model.Class>(MemberList.None);
            CreateMap<BreedGenderSection, Model.BreedGenderSection>(MemberList.None);
        }
    }
}
