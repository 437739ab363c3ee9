/*
 * Backs the page that adds, edits or views a block. The constructor sets up a default request for
 * a new block. Init then either replaces that request with one mapped from an existing
 * BlockOverview or keeps it, and sets the page title. For editable blocks Init also adds a delete
 * toolbar item, and it finishes by running the group-selection command. The injected commands take
 * this page model as their parameter. SchedulePageModel reads the page that pushed this one.
 */
using FreshMvvm;
using Library.Blocks;
using Library.Common;
using Library.Infrastructure;
using System;
using System.Collections.Generic;
using UI.Common;
using UI.Common.Commands;
using UI.Common.Wrappers;
using UI.Schedule;
using Xamarin.Forms;

namespace UI.SaveBlock
{
    // ReSharper disable once ClassNeverInstantiated.Global
    //Instantiated through IOC
    public sealed class SaveBlockPageModel : BasePageModel, ISaveBlockPageModel, INavigablePageModel
    {
        /// <summary>
        /// Used only in Init to turn an existing BlockOverview into a SaveBlockRequest.
        /// </summary>
        private readonly IMapper _mapper;
        public IDeleteBlockCommand DeleteBlockCommand { get; }
        public ISaveBlockCommand SaveBlockCommand { get; }
        public ICancelAndPopCommand CancelAndPopCommand { get; }

        private SaveBlockRequest _saveBlockRequest;

        public SaveBlockRequest SaveBlockRequest
        {
            get { return _saveBlockRequest; }
            // A notification is raised only when a different instance is assigned. Changing a
            // property on the current instance, as Init does with StartDate, raises nothing from
            // here.
            private set
            {
                if (_saveBlockRequest == value) return;
                _saveBlockRequest = value;
                RaisePropertyChanged();
            }
        }

        public IPrepareGroupSelectionCommand PrepareGroupSelectionCommand { get; }

        /// <summary>
        /// A plain cast, so it throws if the previous page model is of another type and returns
        /// null when there is none.
        /// </summary>
        public ISchedulePageModel SchedulePageModel => (ISchedulePageModel) PreviousPageModel;

        private List<BlockGroupAssignment> _groupAssignments;

        public List<BlockGroupAssignment> GroupAssignments
        {
            get { return _groupAssignments; }
            set
            {
                // The comparison is by reference, so assigning an equal but separate list still
                // notifies.
                if (_groupAssignments == value) return;
                _groupAssignments = value;
                RaisePropertyChanged();
            }
        }

        public SaveBlockPageModel(ICancelAndPopCommand cancelAndPopCommand, ISaveBlockCommand saveBlockCommand,
            IPrepareGroupSelectionCommand prepareGroupSelection,
            IDeleteBlockCommand deleteBlockCommand, IMapper mapper, IAnalytics analytics)
            : base(analytics)
        {
            _mapper = mapper;
            DeleteBlockCommand = deleteBlockCommand;
            PrepareGroupSelectionCommand = prepareGroupSelection;
            SaveBlockCommand = saveBlockCommand;
            CancelAndPopCommand = cancelAndPopCommand;
            // The default is an all-day block that starts now and repeats through the same time a
            // day later. For example, 09:00 today gives a repeat-through of 09:00 tomorrow.
            SaveBlockRequest = new SaveBlockRequest
            {
                StartDate = SystemTime.Now(),
                RepeatThroughDate = SystemTime.Now().AddDays(1),
                IsAllDay = true
            };
        }

        public override void Init(object initData)
        {
            base.Init(initData);
            // An existing block means the page is in edit or view mode, and the mapped request
            // replaces the default one.
            if (initData is BlockOverview existingBlock)
            {
                SaveBlockRequest = _mapper.Map<BlockOverview, SaveBlockRequest>(existingBlock);
                // Read-only blocks get a view title and no delete button.
                if (existingBlock.IsReadOnly)
                {
                    CurrentPage.Title = "View Block";
                }
                else
                {
                    CurrentPage.Title = "Edit Block";
                    // The delete command receives this page model as its parameter.
                    CurrentPage.ToolbarItems.Add(new ToolbarItem
                    {
                        Icon = "delete",
                        Command = DeleteBlockCommand,
                        CommandParameter = this
                    });
                }
            }
            else
            {
                CurrentPage.Title = "Add Block";
                // Init data of any other kind, including null, keeps the default start time of
                // now.
                if (initData is DateTime startDate)
                {
                    SaveBlockRequest.StartDate = startDate;
                }
            }
            // Runs last, once the request and title are final, and passes this page model.
            PrepareGroupSelectionCommand.Execute(this);
        }

        /// <summary>
        /// Explicit interface member that forwards get and set to the base class's CoreMethods.
        /// </summary>
        IPageModelCoreMethods INavigablePageModel.CoreMethods
        {
            get { return CoreMethods; }
            set { CoreMethods = value; }
        }
    }
}
