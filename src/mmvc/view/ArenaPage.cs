/*
 * Arena view that shows PlayerPvp ranks through arenaRankWidget. bindController must run before
 * onOpen. onOpen subscribes the widget's flush to the arena rank event and draws the current model
 * at once, and onClose unsubscribes.
 */
using mmvc.manager;
using mmvc.controller;
using mmvc.model;
using mmvc.model.eventdelegate;
using mmvc.view;

using Com.Belveza.Sgyy.Http;
using Com.Belveza.Sgyy.JsonEntity;

namespace mmvc.view
{
    public class ArenaPage : Page
    {

        private ArenaController arenaController;

        public ArenaRankWidget arenaRankWidget;


        public ArenaPage()
            : base()
        {

        }
        public override void  onOpen()
        {

            arenaController.registerUpdateEvent(ArenaController.Event_ArenaRank_Update, new ModelUpdate(arenaRankWidget.flush));
            flushPage(arenaController.getModel());
        }

        public override void onClose()
        {
            // A new delegate over the same method is passed here; C# delegates with the same
            // target and method compare equal.
            arenaController.unregisterUpdateEvent(ArenaController.Event_ArenaRank_Update, new ModelUpdate(arenaRankWidget.flush));
        }

        public override void bindController(Controller controller)
        {
            this.arenaController = controller as ArenaController;
        }

        public override void flushPage(object data)
        {
            arenaRankWidget.flush(data);
        }

    }
}
